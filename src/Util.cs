/*
 * Turns an underscore-separated command into a form-encoded POST to the web application's
 * PrintCenter.ashx handler, deserializes the JSON reply into a PrintDataModel, and drives the
 * WebPrint component to design, preview or print it. ExecuteAction stores the command in _command,
 * and PrintX and PreviewX later split that stored command again, so they need ExecuteAction to
 * have run first with at least seven parts. Replies starting with "Error:" are shown instead of
 * parsed, and a missing-template error also clears the local default. A Print command with more
 * than one scheme hands control to MainForm.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.IO;
using System.Windows.Forms;
using System.Net;

namespace KdWebShell
{
    public class Util
    {
        //WEB控件注册信息
        private static readonly string regCompany = "示例软件";
        private static readonly string regCode = "YOUR_REGISTRATION_CODE";


        //记录上一次发送的打印命令
        private static string _command = null;

        /// <summary>
        /// 执行相关命令
        /// </summary>
        /// <param name="command"></param>
        public static void ExecuteAction(string command)
        {
            // A command without an underscore cannot be split into parts, so it is ignored and
            // nothing is sent.
            if (string.IsNullOrEmpty(command) || !command.Contains("_"))
            {
                return;
            }

            // Kept for PrintX and PreviewX, which reuse its address, document key and ids when the
            // user picks a scheme in MainForm.
            _command = command;
            // Parts by position are 0 for the action, 1 for the web application base, and 2 for
            // the document key; the rest depend on the action. For example,
            // "Print_base_XSD_12_3_7_db" splits into seven parts.
            string[] commandArray = command.Split(new char[] { '_' });

            string act = commandArray[0]; //命令符
            string appPath = commandArray[1] + "/Common/PrintCenter.ashx"; //web程序地址
            string djbs = commandArray[2]; //单据名称
            StringBuilder sbParam = new StringBuilder();

            #region 数据准备
            //准备请求参数
            sbParam.Append("act=" + act);
            sbParam.Append("&djbs=" + djbs);
            // Part 3 is the report file by default. For seven-part Print commands it is a record
            // id instead, and the file comes from the locally stored choice.
            string frFile = commandArray[3];
            // StartsWith also matches PrintX and PrintR, so any of these with seven parts takes
            // this branch. A PrintR with another part count falls to the next branch.
            if (act.StartsWith("Print") && commandArray.Length == 7)
            {
                frFile = FaManager.GetLocalFileName(commandArray[2]);
                sbParam.Append("&djid=" + commandArray[3]);
                sbParam.Append("&jgid=" + commandArray[4]);
                sbParam.Append("&uid=" + commandArray[5]);
                sbParam.Append("&ztdb=" + commandArray[6]);
            }
            else if (act == "PrintR") //报表打印
            {
                sbParam.Append("&uid=" + commandArray[4]);
                sbParam.Append("&ztdb=" + commandArray[5]);
            }
            // Every request carries fk, the file chosen above. In the seven-part Print case this
            // is the remembered file, or djbs plus .fr3 when none is stored.
            sbParam.Append("&fk=" + frFile);
            #endregion
            
            //请求打印数据
            string jsonString = RequestData(sbParam.ToString(), appPath);

            if (jsonString.StartsWith("Error:"))
            {
                // This message means the remembered scheme no longer exists, so the stored default
                // is cleared and the next run falls back to djbs plus .fr3.
                if (jsonString.Contains("未找到相关打印模板"))
                {
                    jsonString = "原打印方案已被删除或停用，本次打印被中止！" + Environment.NewLine + "请重新点击“打印”按钮，然后重新选择打印方案执行。";
                    FaManager.ClearLocalDefault(djbs);
                }
                MessageBox.Show(jsonString, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            PrintDataModel pdm = JsonConvert.DeserializeObject<PrintDataModel>(jsonString);
            // Actions not listed here are deserialized but otherwise do nothing.
            switch (act)
            {
                case "Design"://打印设计        
                case "DesignR"://打印设计,报表
                    Design(pdm, appPath, frFile);                    
                    break;
                case "Preview"://打印预览
                case "PreviewR"://打印预览,报表
                    Preview(pdm);
                    break;
                case "PrintX":
                    Print(pdm,true);
                    break;
                case "Print"://打印，如果是客户自定义的可以多选的，则弹出窗口，否则直接打印。
                case "PrintR"://打印,报表
                    // Passing the document key lets MainForm read and save the remembered scheme
                    // for it.
                    Print(pdm, commandArray[2]);
                    break;
            }
        }

        #region WEB打印起调方法
        /// <summary>
        /// 报表设计
        /// </summary>
        public static void Design(PrintDataModel pdm,string appPath,string frFile)
        {
            WebPrint.WebPrintUnit printer = new WebPrint.WebPrintUnitClass();
            printer.CheckReg(regCompany, regCode);//WEB控件授权
            // The designer posts the saved report back to the same handler, with act=savefr and
            // the file name in the query string.
            printer.PostURL = appPath + "?act=savefr&FileName=" + frFile;//保存地址
            printer.ReportFileName = frFile;//报表名称
            printer.DataSetName1 = pdm.DataSetName1;
            printer.DataSetName2 = pdm.DataSetName2;
            printer.DataSetName3 = pdm.DataSetName3;
            printer.DesignReport(pdm.FileValue, pdm.ParaName, pdm.ParaValue, pdm.DataValue1,pdm.DataValue2,pdm.DataValue3, "", "", "");
            printer = null;
        }
        
        /// <summary>
        /// 打印预览
        /// </summary>
        public static void Preview(PrintDataModel pdm)
        {
            WebPrint.WebPrintUnit printer = new WebPrint.WebPrintUnitClass();
            printer.CheckReg(regCompany, regCode);
            printer.pbLoad = 0;//加载
            printer.pbSave = 0;//保存
            printer.pbOutline = 0;//缩略
            printer.pbExportQuick = 0;
            printer.DataSetName1 = pdm.DataSetName1;
            printer.DataSetName2 = pdm.DataSetName2;
            printer.DataSetName3 = pdm.DataSetName3;

            // Pictures are handed to the component before the report is shown, the same order
            // Print uses.
            PicturePrintPreHandle(printer,pdm);

            printer.ShowReport(pdm.FileValue, pdm.ParaName, pdm.ParaValue, pdm.DataValue1, pdm.DataValue2, pdm.DataValue3, "", "", "");
            printer = null;
        }

        /// <summary>
        /// 打印
        /// </summary>
        public static void Print(PrintDataModel pdm,bool now=false)
        {
            WebPrint.WebPrintUnit printer = new WebPrint.WebPrintUnitClass();
            printer.CheckReg(regCompany, regCode);
            printer.pbLoad = 0;//加载
            printer.pbSave = 0;//保存
            printer.pbOutline = 0;//缩略
            printer.pbExportQuick = 0;
            printer.DataSetName1 = pdm.DataSetName1;
            printer.DataSetName2 = pdm.DataSetName2;
            printer.DataSetName3 = pdm.DataSetName3;

            PicturePrintPreHandle(printer, pdm);

            // When now is true the report prints directly through PrintReport. The default shows
            // it through ShowReport instead.
            if (now)
            {
                printer.PrintReport(pdm.FileValue, pdm.ParaName, pdm.ParaValue, pdm.DataValue1, pdm.DataValue2, pdm.DataValue3, "", "", "");
            }
            else
            {
                printer.ShowReport(pdm.FileValue, pdm.ParaName, pdm.ParaValue, pdm.DataValue1, pdm.DataValue2, pdm.DataValue3, "", "", "");
            }
            printer = null;
        }

        public static void Print(PrintDataModel pdm,string djbs)
        {
            //如果客户自定义的打印方案数大于1，则弹出窗口进行选择
            if (pdm.FaList!=null && pdm.FaList.Count > 1)
            {
                // With more than one scheme the choice window opens. A null or single-entry list
                // goes through the report view without asking.
                OpenWindow(pdm,djbs);
            }
            else 
            { 
                Print(pdm);
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="frFile">打印方案文件</param>
        public static void PrintX(string frFile)
        {
            // Reads indexes 1 to 6 of the command stored by ExecuteAction, so that command needs
            // at least seven parts. frFile is the Bbwj picked in MainForm.
            string[] commandArray = _command.Split(new char[] { '_' });
            string appPath = commandArray[1] + "/Common/PrintCenter.ashx"; //web程序地址
            string act = "PrintX";
            string djbs = commandArray[2]; //单据名称
            StringBuilder sbParam = new StringBuilder();
            sbParam.Append("act=" + act);
            sbParam.Append("&djbs=" + djbs);
            sbParam.Append("&djid=" + commandArray[3]);
            sbParam.Append("&jgid=" + commandArray[4]);
            sbParam.Append("&fk=" + frFile);
            sbParam.Append("&uid=" + commandArray[5]);
            sbParam.Append("&ztdb=" + commandArray[6]);

            //请求打印数据
            string jsonString = RequestData(sbParam.ToString(), appPath);

            if (jsonString.StartsWith("Error:"))
            {
                if (jsonString.Contains("未找到相关打印模板"))
                {
                    jsonString = "原打印方案已被删除或停用，本次打印被中止！" + Environment.NewLine + "请重新点击“打印”按钮，然后重新选择打印方案执行。";
                    FaManager.ClearLocalDefault(djbs);
                }
                MessageBox.Show(jsonString, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            PrintDataModel pdm = JsonConvert.DeserializeObject<PrintDataModel>(jsonString);
            // Prints immediately, unlike ExecuteAction's Print path, which may open the choice
            // window.
            Print(pdm,true);
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        /// <param name="frFile">打印方案文件</param>
        public static void PreviewX(string frFile)
        {
            string[] commandArray = _command.Split(new char[] { '_' });
            string appPath = commandArray[1] + "/Common/PrintCenter.ashx"; //web程序地址
            // The request uses the same PrintX action as PrintX. Only the final step differs,
            // showing the report through Preview instead of printing.
            string act = "PrintX";
            string djbs = commandArray[2]; //单据名称
            StringBuilder sbParam = new StringBuilder();
            sbParam.Append("act=" + act);
            sbParam.Append("&djbs=" + djbs);
            sbParam.Append("&djid=" + commandArray[3]);
            sbParam.Append("&jgid=" + commandArray[4]);
            sbParam.Append("&fk=" + frFile);
            sbParam.Append("&uid=" + commandArray[5]);
            sbParam.Append("&ztdb=" + commandArray[6]);

            //请求打印数据
            string jsonString = RequestData(sbParam.ToString(), appPath);

            if (jsonString.StartsWith("Error:"))
            {
                if (jsonString.Contains("未找到相关打印模板"))
                {
                    jsonString = "原打印方案已被删除或停用，本次打印被中止！" + Environment.NewLine + "请重新点击“打印”按钮，然后重新选择打印方案执行。";
                    FaManager.ClearLocalDefault(djbs);
                }
                MessageBox.Show(jsonString, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            PrintDataModel pdm = JsonConvert.DeserializeObject<PrintDataModel>(jsonString);
            Preview(pdm);
        }

        private static void PicturePrintPreHandle(WebPrint.WebPrintUnit printer,PrintDataModel pdm)
        {
            List<PicData> list = pdm.PicList;
            // A null list returns early, and an empty one skips both the saving and the
            // AddPicturePrint call.
            if (list == null)
            {
                return;
            }
            if (list != null && list.Count != 0)
            {
                foreach (PicData item in list)
                {
                    printer.SavePictureFile(item.PicName, item.PicValue);
                    // Each picture also appends its name and the first ten characters of its data,
                    // or fewer if shorter, to abaa.txt in the temp folder.
                    WriteLog(Path.Combine(Path.GetTempPath(), "abaa.txt"), item.PicName + "::" + item.PicValue.Substring(0, Math.Min(10, item.PicValue.Length)));
                }
                // Registered once after all pictures are saved, not once per picture.
                printer.AddPicturePrint("PictX", 1, "TPDZ", "2", 1);
            }
        }

        private static void WriteLog(string path, string msg)
        {
            using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    // OpenOrCreate does not truncate the file, so seeking to the end makes each
                    // call append one line.
                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    sw.WriteLine(msg);
                    sw.Flush();
                }
            }
        }
        #endregion
        #region 通用方法（请求打印数据、组装打印所需数据源）
        /// <param name="paraStr">参数[act=AA,djbs=B,djid=C]</param>
        /// <param name="appPath">地址</param>
        private static string RequestData(string paraStr, string appPath)
        {
            byte[] sendData = Encoding.UTF8.GetBytes(paraStr);
            using (WebClient webClient = new WebClient())
            {
                // The body is the form-encoded string as UTF-8 bytes, and the reply is decoded as
                // UTF-8. Network failures throw WebException; when called from ExecuteAction they
                // reach Program's message box.
                webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                webClient.Headers.Add("ContentLength", sendData.Length.ToString());
                byte[] reqData = webClient.UploadData(appPath, "POST", sendData);
                return Encoding.UTF8.GetString(reqData);
            }
        }
        /// <summary>
        /// Runs the window's message loop on the current thread, so the call returns only after the
        /// form closes, and MainForm ends the process on close.
        /// </summary>
        public static void OpenWindow(PrintDataModel pdm,string djbs)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(pdm,djbs));
        }

        /// <summary>
        /// 导出打印方案
        /// </summary>
        private static void Export(PrintDataModel pdm)
        {
            // Uses the same set-up as Preview but also clears pbPrint and skips picture handling.
            WebPrint.WebPrintUnit printer = new WebPrint.WebPrintUnitClass();
            printer.CheckReg(regCompany, regCode);
            printer.pbLoad = 0;//加载
            printer.pbSave = 0;//保存
            printer.pbPrint = 0;//打印
            printer.pbOutline = 0;//缩略
            printer.pbExportQuick = 0;
            printer.DataSetName1 = pdm.DataSetName1;
            printer.DataSetName2 = pdm.DataSetName2;
            printer.DataSetName3 = pdm.DataSetName3;
            printer.ShowReport(pdm.FileValue, pdm.ParaName, pdm.ParaValue, pdm.DataValue1, pdm.DataValue2, pdm.DataValue3, "", "", "");
            printer = null;
        }
        #endregion
    }
}
