// Stand-in for the web application's <address>/Common/PrintCenter.ashx, which can't be had here.
// Listens on the address given on its command line and answers each posted print request
// from printcenter.json beside it: a PrintDataModel as JSON, or a text that starts with "Error:".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace PrintCenter
{
    public class BillType
    {
        public List<Dictionary<string, string>> FaList { get; set; }
        public Dictionary<string, Bill> Bills { get; set; }
    }

    public class Bill
    {
        public List<Dictionary<string, object>> Rows { get; set; }
        public List<Dictionary<string, string>> PicList { get; set; }
    }

    public class Program
    {
        public static void Main(string[] args)
        {
            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printcenter.json");
            var billTypes = JsonConvert.DeserializeObject<Dictionary<string, BillType>>(File.ReadAllText(dataFile));
            var listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("PrintCenter listening on " + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string answer = context.Request.Url.AbsolutePath.EndsWith("/Common/PrintCenter.ashx") ? Answer(billTypes, body) : "Error:" + context.Request.Url.AbsolutePath + " not found";
                Console.WriteLine(body + " -> " + answer);
                byte[] data = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        static string Answer(Dictionary<string, BillType> billTypes, string body)
        {
            var form = body.Split('&').Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
            form.TryGetValue("djbs", out string djbs);
            form.TryGetValue("fk", out string fk);
            if (djbs == null || !billTypes.TryGetValue(djbs, out BillType billType) || !billType.FaList.Any(fa => fa["Bbwj"] == fk))
            {
                return "Error:未找到相关打印模板";
            }
            Bill bill = null;
            if (form.TryGetValue("djid", out string djid) && !billType.Bills.TryGetValue(djid, out bill))
            {
                return "Error:未找到单据 " + djid;
            }
            var rows = bill != null ? bill.Rows : billType.Bills.Values.SelectMany(b => b.Rows).ToList();
            return JsonConvert.SerializeObject(new
            {
                FileValue = fk,
                ParaName = string.Join(",", form.Keys),
                ParaValue = string.Join(",", form.Values),
                DataSetName1 = djbs,
                DataValue1 = JsonConvert.SerializeObject(rows),
                billType.FaList,
                PicList = bill?.PicList
            });
        }
    }
}
