using System;
using System.Collections.Generic;
using Xunit;

namespace KdWebShell.Tests
{
    /// <summary>The link's jobs, each run through Util.ExecuteAction against the PrintCenter stand-in.</summary>
    [Collection("jobs")]
    public class PrintLinkTests
    {
        static string Center => Harness.Address + "/Common/PrintCenter.ashx";

        static string Execute(string command, out List<string> boxes)
        {
            return Harness.Run(() => Util.ExecuteAction(command), out boxes);
        }

        [Fact]
        public void DesignOpensTemplateWithDataAndSaveUrl()
        {
            string output = Execute("Design_" + Harness.Address + "_CGD_CGD.fr3", out List<string> boxes);
            Assert.Empty(boxes);
            Assert.Contains("WebPrint DesignReport [unregistered]: template CGD.fr3; parameters act=Design, djbs=CGD, fk=CGD.fr3; dataset CGD [{\"djid\":\"2001\"", output);
            // The save URL is Center with act=savefr and the template's name as FileName in the
            // query.
            Assert.Contains("; report file CGD.fr3; save URL " + Center + "?act=savefr&FileName=CGD.fr3", output);
        }

        [Fact]
        public void PreviewShowsRowsOfTheBillType()
        {
            string output = Execute("PreviewR_" + Harness.Address + "_XSD_XSD.fr3", out List<string> boxes);
            Assert.Empty(boxes);
            Assert.Contains("WebPrint ShowReport [unregistered]: template XSD.fr3; parameters act=PreviewR, djbs=XSD, fk=XSD.fr3; dataset XSD [{\"djid\":\"1001\"", output);
            Assert.Contains("{\"djid\":\"1002\"", output);
            Assert.DoesNotContain("WebPrint SavePictureFile", output);
        }

        [Fact]
        public void PrintXPrintsAtOnceWithRememberedSchemeAndPictures()
        {
            FaManager.SetLocalDefault("XSD", "XSDQM.fr3");
            string output = Execute("PrintX_" + Harness.Address + "_XSD_1001_1_admin_db", out List<string> boxes);
            FaManager.ClearLocalDefault("XSD");
            Assert.Empty(boxes);
            Assert.Contains("WebPrint SavePictureFile [unregistered]: qm1001.png (84 bytes)", output);
            Assert.Contains("WebPrint AddPicturePrint [unregistered]: PictX, 1, TPDZ, 2, 1", output);
            Assert.Contains("WebPrint PrintReport [unregistered]: template XSDQM.fr3; parameters act=PrintX, djbs=XSD, djid=1001, jgid=1, uid=admin, ztdb=db, fk=XSDQM.fr3; dataset XSD [{\"djid\":\"1001\"", output);
            Assert.DoesNotContain("1002", output);
        }

        [Fact]
        public void PrintWithOneSchemeOpensPrintPreview()
        {
            // The test expects CGD's one scheme to be previewed straight away, for Print as for
            // PrintR, instead of being printed.
            string output = Execute("Print_" + Harness.Address + "_CGD_2001_1_admin_db", out List<string> boxes);
            output += Execute("PrintR_" + Harness.Address + "_CGD_CGD.fr3_admin_db", out boxes);
            Assert.Empty(boxes);
            Assert.Contains("WebPrint SavePictureFile [unregistered]: qm2001.png (0 bytes)", output);
            Assert.Contains("WebPrint ShowReport [unregistered]: template CGD.fr3; parameters act=Print, djbs=CGD, djid=2001, jgid=1, uid=admin, ztdb=db, fk=CGD.fr3;", output);
            Assert.Contains("WebPrint ShowReport [unregistered]: template CGD.fr3; parameters act=PrintR, djbs=CGD, uid=admin, ztdb=db, fk=CGD.fr3;", output);
            Assert.DoesNotContain("PrintReport", output);
        }

        [Fact]
        public void ErrorsAreShownAndOnlyAMissingTemplateClearsTheScheme()
        {
            FaManager.SetLocalDefault("XSD", "XSDOLD.fr3");
            string output = Execute("PrintX_" + Harness.Address + "_XSD_1001_1_admin_db", out List<string> boxes);
            Assert.Equal(new[] { "原打印方案已被删除或停用，本次打印被中止！" + Environment.NewLine + "请重新点击“打印”按钮，然后重新选择打印方案执行。" }, boxes);
            Assert.Equal("XSD.fr3", FaManager.GetLocalFileName("XSD"));

            FaManager.SetLocalDefault("XSD", "XSDQM.fr3");
            output += Execute("Print_" + Harness.Address + "_XSD_9_1_admin_db", out boxes);
            Assert.Equal(new[] { "Error:未找到单据 9" }, boxes);
            Assert.Equal("XSDQM.fr3", FaManager.GetLocalFileName("XSD"));
            FaManager.ClearLocalDefault("XSD");
            Assert.DoesNotContain("WebPrint", output);
        }

        [Fact]
        public void LinkWithoutPartsIsIgnored()
        {
            string output = Execute(Harness.Address, out List<string> boxes);
            Assert.Empty(boxes);
            Assert.Empty(output);
        }
    }
}
