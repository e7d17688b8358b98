using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace KdWebShell.Tests
{
    /// <summary>All tests share one Harness, made before the first of them runs, and run one at a time.</summary>
    [Xunit.CollectionDefinition("jobs")]
    public class Jobs : Xunit.ICollectionFixture<Harness>
    {
    }

    /// <summary>
    /// Starts the PrintCenter stand-in once, gives the test host an empty scheme store next to its exe
    /// (where FaManager looks), closes the message boxes that the jobs show, and reads a job's output.
    /// </summary>
    public class Harness
    {
        public static string Address { get; private set; }
        static readonly List<string> Shown = new List<string>();
        static System.Threading.Timer boxCloser;

        public Harness()
        {
            boxCloser = new System.Threading.Timer(CloseBoxes, null, 100, 100);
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
            int before = Shown.Count;
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                job();
            }
            finally
            {
                Console.SetOut(console);
            }
            boxes = Shown.Skip(before).ToList();
            return output.ToString();
        }

        /// <summary>Closes every open message box on its own thread, keeping its text.</summary>
        static void CloseBoxes(object state)
        {
            try
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    box.BeginInvoke(new Action(() =>
                    {
                        if (box.Visible)
                        {
                            Shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                            box.Close();
                        }
                    }));
                }
            }
            catch (InvalidOperationException)
            {
                // the list of open forms changed while it was read: the next tick reads it again
            }
        }
    }
}
