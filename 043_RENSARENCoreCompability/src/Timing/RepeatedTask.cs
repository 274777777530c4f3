/*
 * Runs an action again and again, once every set number of seconds, as an update task. Each Update
 * subtracts the fixed delta time from a countdown. When the countdown reaches zero or below, it
 * resets to the full interval and runs the action. Dispose marks the task Completed, so a
 * dispatcher that removes completed tasks drops it.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Core.Compability.Timing
{
    public class RepeatedTask : IUpdatableTask, IDisposable
    {
        private readonly float mTimeInSeconds;
        private readonly Action mAction;
        private float mTimeToNextUpdate;

        public RepeatedTask(float timeInSeconds, Action action)
        {
            Callback  = mAction;
            mTimeInSeconds = timeInSeconds;
            mAction = action;
            mTimeToNextUpdate = mTimeInSeconds;
        }

        public void Update(IDeltaTime delta)
        {
            mTimeToNextUpdate -= delta.FixedDeltaTime;
            // With a 1 second interval and 0.3 second steps, the countdown goes 0.7, 0.4, 0.1,
            // then -0.2, so the action runs on the fourth update. The overshoot is discarded, not
            // carried into the next interval.
            if (mTimeToNextUpdate <= 0)
            {
                mTimeToNextUpdate = mTimeInSeconds;
                mAction();
            }
        }

        public bool Completed { get; private set; }
        public Action Callback { get; set; }

        public void Dispose()
        {
            Completed = true;
        }
    }
}
