using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

namespace KdWebShell.Tests
{
    /// <summary>The scheme-choice window, made as Util.OpenWindow makes it for a Print link of bill 1001 (two schemes).</summary>
    [Collection("jobs")]
    public class MainFormTests
    {
        static MainForm Open(out string output, out List<string> boxes)
        {
            // The program first runs the link; PrintX takes the same parts, so the window's buttons ask for this bill.
            Harness.Run(() => Util.ExecuteAction("PrintX_" + Harness.Address + "_XSD_1001_1_admin_db"), out boxes);
            string answer = new WebClient().UploadString(Harness.Address + "/Common/PrintCenter.ashx", "act=Print&djbs=XSD&djid=1001&jgid=1&uid=admin&ztdb=db&fk=" + FaManager.GetLocalFileName("XSD"));
            MainForm form = null;
            output = Harness.Run(() => form = new MainForm(JsonConvert.DeserializeObject<PrintDataModel>(answer), "XSD"), out boxes);
            form.Show();
            return form;
        }

        static ComboBox Schemes(MainForm form)
        {
            // The string indexer of Controls finds only a direct child with that Name, so the
            // combo box must sit directly on the form, or this gives null.
            return (ComboBox)form.Controls["cbxFalist"];
        }

        [Fact]
        public void ListsSchemesAndPreviewsTheRememberedOne()
        {
            FaManager.SetLocalDefault("XSD", "XSDQM.fr3");
            MainForm form = Open(out string output, out List<string> boxes);
            Assert.Empty(boxes);
            Assert.Equal(new[] { "标准销售单", "带签名销售单" }, new[] { Schemes(form).GetItemText(Schemes(form).Items[0]), Schemes(form).GetItemText(Schemes(form).Items[1]) });
            Assert.Equal("XSDQM.fr3", Schemes(form).SelectedValue);
            Assert.Equal("XSDQM.fr3", FaManager.GetLocalFileName("XSD"));
            Assert.Contains("WebPrint ShowReport [unregistered]: template XSDQM.fr3;", output);
            FaManager.ClearLocalDefault("XSD");
            form.Hide();
        }

        [Fact]
        public void RememberedSchemeMissingFromTheListIsReported()
        {
            FaManager.SetLocalDefault("XSD", "XSDOLD.fr3");
            string answer = new WebClient().UploadString(Harness.Address + "/Common/PrintCenter.ashx", "act=Print&djbs=XSD&djid=1001&fk=XSD.fr3");
            string output = Harness.Run(() => new MainForm(JsonConvert.DeserializeObject<PrintDataModel>(answer), "XSD"), out List<string> boxes);
            FaManager.ClearLocalDefault("XSD");
            Assert.Equal(new[] { "打印方案出错，请联系管理员。" }, boxes);
            Assert.DoesNotContain("WebPrint", output);
        }

        [Fact]
        public void ChoosingASchemeRemembersItForTheNextPrintX()
        {
            FaManager.ClearLocalDefault("XSD");
            MainForm form = Open(out _, out _);
            // Picking the second scheme is expected to store it as the default at once, so the
            // next PrintX below uses it without opening a window.
            Schemes(form).SelectedIndex = 1;
            Assert.Equal("XSDQM.fr3", FaManager.GetLocalFileName("XSD"));
            string output = Harness.Run(() => Util.ExecuteAction("PrintX_" + Harness.Address + "_XSD_1001_1_admin_db"), out List<string> boxes);
            FaManager.ClearLocalDefault("XSD");
            Assert.Contains("WebPrint PrintReport [unregistered]: template XSDQM.fr3;", output);
            form.Hide();
        }

        [Fact]
        public void PrintAndPreviewAskAgainWithTheChosenScheme()
        {
            FaManager.ClearLocalDefault("XSD");
            MainForm form = Open(out _, out _);
            Schemes(form).SelectedIndex = 1;
            string printed = Harness.Run(() => ((Button)form.Controls["btnPrint"]).PerformClick(), out List<string> boxes);
            string previewed = Harness.Run(() => ((Button)form.Controls["btnPreview"]).PerformClick(), out boxes);
            FaManager.ClearLocalDefault("XSD");
            Assert.Contains("WebPrint PrintReport [unregistered]: template XSDQM.fr3; parameters act=PrintX, djbs=XSD, djid=1001, jgid=1, fk=XSDQM.fr3, uid=admin, ztdb=db;", printed);
            Assert.Contains("WebPrint ShowReport [unregistered]: template XSDQM.fr3; parameters act=PrintX, djbs=XSD, djid=1001, jgid=1, fk=XSDQM.fr3, uid=admin, ztdb=db;", previewed);
            // Clicking Print must print only, not preview as well.
            Assert.DoesNotContain("ShowReport", printed);
            form.Hide();
        }
    }
}
