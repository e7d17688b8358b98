using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace KdWebShell.Tests
{
    /// <summary>
    /// Starts the PrintCenter stand-in once, gives the test host an empty scheme store next to its exe
    /// (where FaManager looks), and runs a job while reading its output and closing its message boxes.
    /// </summary>
    static class Harness
    {
        public static readonly string Address;

        static Harness()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dyfadb.s3db"), Path.Combine(Application.StartupPath, "dyfadb.s3db"), true);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string prefix = "http://127.0.0.1:" + port + "/";
            new Thread(() => PrintCenter.Program.Main(new[] { prefix })) { IsBackground = true }.Start();
            for (int tries = 0; tries < 50; tries++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            Address = prefix + "erp";
        }

        /// <summary>Runs the job; returns what it wrote and the texts of the message boxes it showed.</summary>
        public static string Run(Action job, out List<string> boxes)
        {
            var shown = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            timer.Start();
            try
            {
                job();
            }
            finally
            {
                timer.Dispose();
                Console.SetOut(console);
            }
            boxes = shown;
            return output.ToString();
        }
    }
}
