/*
 * Delay task that also runs a fixed action when the delay elapses; it then lets the base class
 * mark completion and invoke Callback.
 */
using System;
using RENSAREN.Core.Compatibility.Time;

namespace RENSAREN.Core.Compatibility.Timing
{
    public class DelayedAction : DelayTask
    {
        private readonly Action mAction;

        public DelayedAction(float delayInSeconds, Action action)
            : base(delayInSeconds)
        {
            mAction = action;
        }

        protected override void Finish()
        {
            // The action runs before base.Finish, so it always precedes Callback, and Abort skips
            // both.
            if (mAction != null)
            {
                mAction();
            }

            base.Finish();
        }
    }
}
