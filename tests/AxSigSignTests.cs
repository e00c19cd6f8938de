using System.Windows.Forms;
using AxSIGSIGNLib;
using Xunit;

namespace SigPlus.NET.Tests
{
    public class AxSigSignTests
    {
        [Fact]
        public void RefusesTitle1BeforeTheControlExists()
        {
            var ex = Assert.Throws<AxHost.InvalidActiveXStateException>(() => new AxSigSign().Title1 = "x");
            Assert.Equal("PropertySet:Title1", ex.ToString());
        }
    }
}
