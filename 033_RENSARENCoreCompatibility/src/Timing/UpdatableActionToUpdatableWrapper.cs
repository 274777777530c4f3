using System;
using RENSAREN.Core.Compatibility.Time;

namespace RENSAREN.Core.Compatibility.Timing
{
    /// <summary>
    /// This wrapper class transforms the <see cref="Action"/> to an <see cref="IUpdatableSystem"/>
    /// by wrapping the <see cref="Action"/>-Delegate within a <see cref="IDeltaTime"/> based update-function.
    /// </summary>
    public class UpdatableActionToUpdatableWrapper : IUpdatableSystem
    {
        private readonly Action<TimeSpan> mUpdateAction;

        public UpdatableActionToUpdatableWrapper(Action<TimeSpan> updateAction)
        {
            mUpdateAction = updateAction;
        }

        public void Update(IDeltaTime delta)
        {
            // ScaledDeltaTime is read as seconds here, as the other timers in this library
            // treat it.
            var elapsed = TimeSpan.FromSeconds(delta.ScaledDeltaTime);

            if (mUpdateAction != null)
            {
                mUpdateAction(elapsed);
            }
        }
    }
}
