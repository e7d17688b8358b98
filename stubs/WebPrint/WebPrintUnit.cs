// Stand-in for the WebPrint report component (a COM renderer and printer control that can't be had here).
// It renders and prints nothing: each call writes one line to standard output naming the call and what it got.
// It holds no registration: CheckReg accepts no company or code, so every line says the control is unregistered.
using System;
using System.Linq;

namespace WebPrint
{
    public interface IWebPrintUnit
    {
        string PostURL { get; set; }
        string ReportFileName { get; set; }
        string DataSetName1 { get; set; }
        string DataSetName2 { get; set; }
        string DataSetName3 { get; set; }
        int pbLoad { get; set; }
        int pbSave { get; set; }
        int pbPrint { get; set; }
        int pbOutline { get; set; }
        int pbExportQuick { get; set; }
        void CheckReg(string company, string code);
        void DesignReport(string fileValue, string paraName, string paraValue, string dataValue1, string dataValue2, string dataValue3, string extra1, string extra2, string extra3);
        void ShowReport(string fileValue, string paraName, string paraValue, string dataValue1, string dataValue2, string dataValue3, string extra1, string extra2, string extra3);
        void PrintReport(string fileValue, string paraName, string paraValue, string dataValue1, string dataValue2, string dataValue3, string extra1, string extra2, string extra3);
        void SavePictureFile(string picName, string picValue);
        void AddPicturePrint(string name, int index, string field, string kind, int copies);
    }

    public interface WebPrintUnit : IWebPrintUnit
    {
    }

    public class WebPrintUnitClass : WebPrintUnit
    {
        public string PostURL { get; set; }
        public string ReportFileName { get; set; }
        public string DataSetName1 { get; set; }
        public string DataSetName2 { get; set; }
        public string DataSetName3 { get; set; }
        public int pbLoad { get; set; }
        public int pbSave { get; set; }
        public int pbPrint { get; set; }
        public int pbOutline { get; set; }
        public int pbExportQuick { get; set; }

        public void CheckReg(string company, string code)
        {
        }

        public void DesignReport(string fileValue, string paraName, string paraValue, string dataValue1, string dataValue2, string dataValue3, string extra1, string extra2, string extra3)
        {
            Write("DesignReport", Report(fileValue, paraName, paraValue, dataValue1, dataValue2, dataValue3) + "; report file " + ReportFileName + "; save URL " + PostURL);
        }

        public void ShowReport(string fileValue, string paraName, string paraValue, string dataValue1, string dataValue2, string dataValue3, string extra1, string extra2, string extra3)
        {
            Write("ShowReport", Report(fileValue, paraName, paraValue, dataValue1, dataValue2, dataValue3));
        }

        public void PrintReport(string fileValue, string paraName, string paraValue, string dataValue1, string dataValue2, string dataValue3, string extra1, string extra2, string extra3)
        {
            Write("PrintReport", Report(fileValue, paraName, paraValue, dataValue1, dataValue2, dataValue3));
        }

        public void SavePictureFile(string picName, string picValue)
        {
            Write("SavePictureFile", picName + " (" + Convert.FromBase64String(picValue).Length + " bytes)");
        }

        public void AddPicturePrint(string name, int index, string field, string kind, int copies)
        {
            Write("AddPicturePrint", string.Join(", ", name, index, field, kind, copies));
        }

        private string Report(string fileValue, string paraName, string paraValue, string dataValue1, string dataValue2, string dataValue3)
        {
            string[] names = (paraName ?? "").Split(','), values = (paraValue ?? "").Split(',');
            string paras = string.Join(", ", names.Select((n, i) => n + "=" + (i < values.Length ? values[i] : "")));
            string[] sets = { DataSetName1, DataSetName2, DataSetName3 }, data = { dataValue1, dataValue2, dataValue3 };
            string datasets = string.Join("; ", sets.Select((s, i) => string.IsNullOrEmpty(s) ? null : "dataset " + s + " " + data[i]).Where(s => s != null));
            return "template " + fileValue + "; parameters " + paras + "; " + datasets;
        }

        private static void Write(string call, string what)
        {
            Console.WriteLine("WebPrint " + call + " [unregistered]: " + what);
        }
    }
}
