using Taldaza.Updates;
using Xunit;

namespace DominoRun.Tests
{
    public class VersionTests
    {
        [Fact]
        public void VersionsParseCompareAndPrint()
        {
            Assert.True(VersionInfo.TryParse("1.2.3", out VersionInfo v));
            Assert.Equal("1.2.3", v.ToString());
            Assert.True(v > new VersionInfo(1, 2));
            Assert.True(v < VersionInfo.Parse("1.10"));
            Assert.False(VersionInfo.TryParse("1.x", out _));
        }
    }
}
