using Evrefen.RAMDefrag;
using Xunit;

namespace Evrefen.SystemTools.Tests
{
    public class RAMDefragTests
    {
        [Fact]
        public void MemoryFiguresAreReadFromTheMachine()
        {
            MemoryData mb = MemoryData.GetMemoryStatusByWMI(true);

            Assert.True(mb.TotalPhysicalMem > 0);
            Assert.True(mb.AvailPhysicalMem <= mb.TotalPhysicalMem);
            Assert.InRange(mb.UsedMemoryPercent, 0u, 100u);
        }
    }
}
