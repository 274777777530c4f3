/*
 * Task that runs its action on every Update, followed by Callback if one is set; Completed is
 * always false, so it never ends on its own.
 */
using System;
using RENSAREN.Core.Compatibility.Time;

namespace RENSAREN.Core.Compatibility.Timing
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
            // The delta is not used, so the action runs once per call whatever the frame time.
            mActionToUpdate();
            if (Callback != null)
            {
                Callback();
            }
        }

        public bool Completed
        {
            get { return false; }
        }

        public Action Callback { get; set; }
    }
}
