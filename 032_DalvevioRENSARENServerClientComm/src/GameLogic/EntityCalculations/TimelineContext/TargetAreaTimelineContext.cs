/*
 * Context provider that records the target area id from the calculation parameters in its first
 * phase, then adds the target's hit area component for that id in its second phase.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext
{
    public class TargetAreaTimelineContext : ITimelineContextProvider
    {
        /// <summary>
        /// Written by FromCalculationParameters and read by Provide, so Provide sees whichever id
        /// was stored last on this provider object.
        /// </summary>
        private int mTargetAreaId;

        [UsedImplicitly]
        public TargetAreaTimelineContext()
        {
        }

        /// <summary>
        /// Adds nothing when there is no target or no hit area matches the stored id.
        /// </summary>
        public void Provide(ITimelineCalculationContext context, Entity source, Entity target, Entity executingEntity, IGameworldInstance instance, TrajectoryResult trajectoryResult)
        {
            if (target != null)
            {
                // The lookup uses the id captured earlier, not one taken from the entities passed
                // here.
                var targetHitAreaComponent = target.GetTargetHitAreaComponent(mTargetAreaId);

                if (targetHitAreaComponent != null)
                    context.Add(targetHitAreaComponent);
            }
        }

        /// <summary>
        /// Called in the result's constructor, before any Provide call on the same result.
        /// </summary>
        public void FromCalculationParameters(ITimelineCalculationContext context, ICalculationParameters calculationParameters)
        {
            mTargetAreaId = calculationParameters.TargetAreaId;
        }
    }
}
