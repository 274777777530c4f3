/*
 * Wraps an action that takes the frame's delta time as an update task. On every update it runs the
 * action, then Callback. Completed is always false, so the task stays scheduled until it is
 * unscheduled.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Core.Compability.Timing
{
    public class UpdatableActionWithDelta : IUpdatableTask
    {
        private readonly Action<IDeltaTime> mActionToUpdate;

        public UpdatableActionWithDelta(Action<IDeltaTime> actionToUpdate)
        {
            mActionToUpdate = actionToUpdate;
        }

        public void Update(IDeltaTime delta)
        {
            mActionToUpdate(delta);

            if (Callback != null)
                Callback();
        }

        public bool Completed { get { return false; } }
        public Action Callback { get; set; }

        /// <summary>
        /// Describes the Callback, not the wrapped action, and says so when no callback is set.
        /// </summary>
        public override string ToString()
        {
            if (Callback == null)
                return String.Format("UpdatableActionWithDelta(no callback, completed: {0})", Completed);
            return String.Format("UpdatableActionWithDelta({0}.{1}, completed: {2})", Callback.Target, Callback.Method, Completed);
        }
    }
}
