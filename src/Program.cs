/*
 * Entry point that accepts exactly one command-line argument. It ends every other running process
 * named KdWebShell and passes the argument to Util.ExecuteAction. The first ten characters and any
 * trailing slashes are removed before the argument is passed on. Any exception from these steps is
 * shown in an error message box.
 */
using System;
using System.Collections.Concurrent;

namespace KdWebShell
{
    //拼接待打印数据源
    //调用WebPrint组件进行打印
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length==1)
            {
                try
                {
                    System.Diagnostics.Process[] pArray = System.Diagnostics.Process.GetProcessesByName("KdWebShell");
                    if (pArray.Length > 1)
                    {
                        int currentProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;
                        foreach (System.Diagnostics.Process p in pArray)
                        {
                            if (p.Id != currentProcessId) p.Kill();
                        }
                    }

                    Util.ExecuteAction(args[0].Substring(10).TrimEnd(new char[] { '/', }));
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "错误提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }
    }
}
