/*
 * WithInterval wraps an updatable system so that its Update runs only after more than the given
 * interval has built up. The wrapped system then receives the whole accumulated time as a single
 * delta.
 */
using RENSAREN.Core.Compatibility.Time;
using System;

namespace RENSAREN.Core.Compatibility.Timing
{
    public static class UpdatableSytemExtensions
    {
        private class TimeSteppedUpdatableSystem : IUpdatableSystem
        {
            private readonly TimeSpan mInterval;

            private readonly IUpdatableSystem mUpdatableSystem;

            private TimeSpan mTimeSinceLastUpdate = TimeSpan.Zero;

            internal TimeSteppedUpdatableSystem(IUpdatableSystem updatableSystem, TimeSpan interval)
            {
                mUpdatableSystem = updatableSystem;
                mInterval = interval;
            }

            public void Update(IDeltaTime delta)
            {
                // This accumulates FixedDeltaTime, not the scaled time, and reads it as seconds.
                mTimeSinceLastUpdate += TimeSpan.FromSeconds(delta.FixedDeltaTime);

                // The check is strictly greater: with a 0.5 s interval and 0.25 s steps, nothing
                // runs at 0.5 s and the wrapped system updates on the third step with 0.75 s.
                if (mTimeSinceLastUpdate <= mInterval)
                {
                    return;
                }

                // The same accumulated seconds are passed as both DeltaTime arguments.
                var scaledDelta = new DeltaTime((float) mTimeSinceLastUpdate.TotalSeconds,
                                                (float) mTimeSinceLastUpdate.TotalSeconds);

                mUpdatableSystem.Update(scaledDelta);

                // Resetting to zero drops any excess over the interval rather than carrying it
                // into the next period.
                mTimeSinceLastUpdate = TimeSpan.Zero;
            }
        }

        public static IUpdatableSystem WithInterval(this IUpdatableSystem self, TimeSpan timeSpan)
        {
            return new TimeSteppedUpdatableSystem(self, timeSpan);
        }
    }
}
