/*
 * Checks that a scheme remembered for XSD is returned for XSD only, that CGD still gets CGD.fr3,
 * and that clearing it brings back XSD.fr3, with no message box shown.
 */
using System.Collections.Generic;
using Xunit;

namespace KdWebShell.Tests
{
    [Collection("jobs")]
    public class FaManagerTests
    {
        [Fact]
        public void RemembersSchemePerBillType()
        {
            Harness.Run(() =>
            {
                FaManager.SetLocalDefault("XSD", "XSDQM.fr3");
                Assert.Equal("XSDQM.fr3", FaManager.GetLocalFileName("XSD"));
                Assert.Equal("CGD.fr3", FaManager.GetLocalFileName("CGD"));
                FaManager.ClearLocalDefault("XSD");
            }, out List<string> boxes);
            Assert.Empty(boxes);
            Assert.Equal("XSD.fr3", FaManager.GetLocalFileName("XSD"));
        }
    }
}
