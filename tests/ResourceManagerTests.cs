/*
 * Checks how ResourceManager finds the CPU load for a timestamp over intervals with a gap between
 * 100 and 200. A timestamp inside an interval gives its load, one before the first interval or in
 * the gap gives -1 or no interval, and one past the last gives the last load.
 */
using Xunit;

namespace ralroRel.Tests
{
    public class ResourceManagerTests
    {
        static ResourceManager TwoIntervalsWithGap()
        {
            var manager = new ResourceManager();
            // Load 10 from 0 to 100, then load 30 from 200 to 300, leaving 100 to 200 uncovered.
            manager.AddCPUInterval(10, 0, 100);
            manager.AddCPUInterval(30, 200, 300);
            return manager;
        }

        [Fact]
        public void LoadIsFoundInTheIntervalThatHoldsTheTimestamp()
        {
            var manager = TwoIntervalsWithGap();
            Assert.Equal(30, manager.GetLoad(200));
            Assert.Equal(30, manager.GetInterval(250).Load);
        }

        [Fact]
        public void NoLoadBeforeTheFirstIntervalOrInAGap()
        {
            var manager = TwoIntervalsWithGap();
            Assert.Equal(-1, new ResourceManager().GetLoad(5));
            // At 100 the first interval no longer applies, yet at 300 the last load is still
            // reported because it is past the end.
            Assert.Equal(-1, manager.GetLoad(100));
            Assert.Null(manager.GetInterval(150));
        }

        [Fact]
        public void PastTheLastIntervalTheLastLoadIsReported()
        {
            var manager = TwoIntervalsWithGap();
            Assert.Equal(30, manager.GetLoad(300));
        }
    }
}
