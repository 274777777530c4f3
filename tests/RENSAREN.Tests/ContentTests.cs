using System.Collections.Generic;
using RENSAREN.Content.DayNightCycle;
using Xunit;

namespace RENSAREN.Tests
{
    public class ContentTests
    {
        private static DayNightCycleImageController.Snapshot At(float hour)
        {
            return new DayNightCycleImageController.Snapshot { Daytime = hour };
        }

        [Fact]
        public void DaytimeBlendsBetweenTheSnapshotsAroundItAndAcrossMidnight()
        {
            var sixAndNoon = new List<DayNightCycleImageController.Snapshot> { At(12), At(6) };
            DayNightCycleImageController.Snapshot before, after;
            Assert.Equal(0.5f, DayNightCycleHelper.Lookup(sixAndNoon, 9, out before, out after), 4);
            Assert.Equal(6f, before.Daytime);
            Assert.Equal(12f, after.Daytime);

            var night = new List<DayNightCycleImageController.Snapshot> { At(4), At(22) };
            Assert.Equal(0.5f, DayNightCycleHelper.Lookup(night, 1, out before, out after), 4);
            Assert.Equal(22f, before.Daytime);
            Assert.Equal(1f / 6f, DayNightCycleHelper.Lookup(night, 23, out before, out after), 4);
            Assert.Equal(4f, after.Daytime);
        }
    }
}
