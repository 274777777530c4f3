/*
 * Context provider that adds the target's interactive object anchors component to a timeline
 * context when the target has one with at least one anchor; it reads nothing from the calculation
 * parameters.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext
{
    public class InteractiveObjectAnchorComponentContext : ITimelineContextProvider
    {
        /// <summary>
        /// A null target or a missing component both end in the null check below, thanks to the ?.
        /// call.
        /// </summary>
        public void Provide(ITimelineCalculationContext context, Entity source, Entity target, Entity executingEntity, IGameworldInstance instance, TrajectoryResult trajectoryResult)
        {
            var component = target?.GetComponent<InteractiveObjectAnchorsComponent>();

            // A component with zero anchors is skipped, so Get for this type returns default
            // rather than an empty component.
            if (component == null || component.Anchors.Count < 1)
                return;

            // The component object itself is added, not a copy of its anchors.
            context.Add(component);
        }

        public void FromCalculationParameters(ITimelineCalculationContext context, ICalculationParameters calculationParameters)
        {
        }
    }
}
