/*
 * Moves a visual entity along a path, one step per update. Each update asks the path mover for a
 * step from the entity's current world position. It applies that step both as movement and as
 * facing direction. Once the mover reports the path used up, the task completes and invokes
 * Callback once.
 */
using System;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Client.Interfaces.Movement;

namespace RENSAREN.Client.Visualization.Movement
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class MoveAgentOnPathTask : IUpdatableTask
    {
        private readonly IVisualEntity                                mVisualEntity;
        private readonly IPathMover                                   mPathMover;
        /// <summary>
        /// Guards NotifyDone so Callback runs at most once, even if Stop is reached again.
        /// </summary>
        private          bool                                         mFinalDistanceReached;


        /// <summary>
        /// Must be set before the path finishes, since NotifyDone invokes it directly.
        /// </summary>
        public Action Callback { get; set; }

        public bool Completed { get; private set; }

        public MoveAgentOnPathTask(IVisualEntity visualEntity, IPathMover pathMover)
        {
            mVisualEntity     = visualEntity;
            mPathMover        = pathMover;
        }

        public void Update(IDeltaTime delta)
        {
            if (Completed)
                return;

            MovementStep movement = mPathMover.CalculateStep(mVisualEntity.WorldPosition, delta.ScaledDeltaTime);
            // An empty step is skipped so LookDirection is not overwritten with a zero vector.
            if (movement != MovementStep.Empty)
            {
                mVisualEntity.Move(movement.MovementVector);
                mVisualEntity.LookDirection = movement.MovementVector;
            }

            // Checked after moving, so the final step is applied in the same update that completes
            // the task.
            if (mPathMover.HasFinished)
                Stop();
        }

        private void Stop()
        {
            Completed = true;
            NotifyDone();
        }

        private void NotifyDone()
        {
            // Dirty hack to make sure our callbacks are invoked only once.
            if (mFinalDistanceReached)
                return;

            Callback();
            mFinalDistanceReached = true;
        }

        public override string ToString()
        {
            return string.Format("MoveAgentOnPathTask({0}, completed {1})", mVisualEntity, Completed);
        }

    }
}
