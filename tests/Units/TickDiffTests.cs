using Xunit;

namespace Tests.Units
{
    public class TickDiffTests
    {
        [Fact]
        public void TheTickCountAcrossTheWrapCountsTheStepToZero()
        {
            Assert.Equal(11u, global::CommonUtil.Win32API.GetTickDiff(4294967290, 5));
        }
    }
}
