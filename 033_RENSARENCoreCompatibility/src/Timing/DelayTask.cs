/*
 * One-shot timer task. Each Update adds the scaled frame time to an accumulator, and once the
 * total reaches the delay the task marks itself completed and invokes Callback. Abort marks it
 * completed without running the callback, and later Updates return at once.
 */
using System;
using RENSAREN.Core.Compatibility.Time;

namespace RENSAREN.Core.Compatibility.Timing
{
    public class DelayTask : IUpdatableTask
    {
        private readonly float mDelayInSeconds;

        private float mElapsedTime;

        public bool Completed { get; private set; }

        public Action Callback { get; set; }

        public DelayTask(float delayInSeconds)
        {
            mDelayInSeconds = delayInSeconds;
        }

        public void Abort()
        {
            Completed = true;
        }

        public void Update(IDeltaTime delta)
        {
            if (Completed)
            {
                return;
            }

            mElapsedTime += delta.ScaledDeltaTime;
            // Because the test is >=, a delay of 0 finishes on the first Update; a 1.0 s delay
            // with 0.4 s frames finishes on the third update, at 1.2 s.
            if (mElapsedTime >= mDelayInSeconds)
            {
                Finish();
            }
        }

        /// <summary>
        /// Completed is set before Callback runs, and subclasses can override this to run their own
        /// work at that point.
        /// </summary>
        protected virtual void Finish()
        {
            Completed = true;
            if (Callback != null)
            {
                Callback();
            }
        }

        public override string ToString()
        {
            return string.Format("{0}(delay: {1})", "DelayTask", mDelayInSeconds);
        }
    }
}
