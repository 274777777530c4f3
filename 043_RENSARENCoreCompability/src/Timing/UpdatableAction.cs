/*
 * Wraps a plain action as an update task that runs the action, then Callback, on every update. It
 * never completes, so only Unschedule removes it from a dispatcher.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Core.Compability.Timing
{
    public class UpdatableAction : IUpdatableTask
    {
        private readonly Action mActionToUpdate;

        public UpdatableAction(Action actionToUpdate)
        {
            mActionToUpdate = actionToUpdate;
        }

        public void Update(IDeltaTime delta)
        {
            mActionToUpdate();

            if (Callback != null)
                Callback();
        }

        public bool Completed { get { return false; } }
        public Action Callback { get; set; }

        public override string ToString()
        {
            // Target is null for a static method, so that part of the text is then empty.
            return String.Format("UpdatableAction({0}.{1}, completed: {2})", mActionToUpdate.Target, mActionToUpdate.Method, Completed);
        }
    }
}
