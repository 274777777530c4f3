/*
 * Context provider that adds the trajectory result passed to Provide to the timeline context,
 * without any check.
 */
using RENSAREN.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext
{
    public class TrajectoryResultTimelineContext : ITimelineContextProvider
    {
        public void Provide(ITimelineCalculationContext context, Entity source, Entity target, Entity executingEntity, IGameworldInstance instance, TrajectoryResult trajectoryResult)
        {
            // Added even when null; since Get uses OfType, a null entry is never returned and
            // Get<TrajectoryResult> then yields null anyway.
            context.Add(trajectoryResult);
        }

        public void FromCalculationParameters(ITimelineCalculationContext context, ICalculationParameters calculationParameters)
        {
        }
    }
}
