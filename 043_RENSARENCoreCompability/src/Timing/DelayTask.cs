using System;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Core.Compability.Timing
{
    /// <summary>
    /// The DelayTask of RENSAREN.Core.Compatibility.Timing for the update dispatchers of this
    /// library: it completes once the scaled time given to Update reaches the delay, and then runs
    /// the Callback.
    /// </summary>
    public class DelayTask : Compatibility.Timing.DelayTask, IUpdatableTask
    {
        public DelayTask(float delayInSeconds) : base(delayInSeconds)
        {
        }

        public DelayTask(float delayInSeconds, Action callback) : base(delayInSeconds)
        {
            Callback = callback;
        }

        public void Update(IDeltaTime delta)
        {
            base.Update(new Compatibility.Time.DeltaTime(delta.ScaledDeltaTime, delta.FixedDeltaTime));
        }
    }
}
