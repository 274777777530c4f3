/*
 * Context provider that adds the executing entity's trajectory prefab component, when there is an
 * executing entity that has one; the first phase does nothing.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext
{
    public class TrajectoryPrefabComponentTimelineContext : ITimelineContextProvider
    {
        /// <summary>
        /// Uses executingEntity, not source or target, so the prefab comes from whatever performed
        /// the action.
        /// </summary>
        public void Provide(ITimelineCalculationContext context, Entity source, Entity target, Entity executingEntity, IGameworldInstance instance, TrajectoryResult trajectoryResult)
        {
            TrajectoryPrefabComponent prefabComponent;
            // Both a missing executing entity and a missing component leave the context unchanged.
            if (executingEntity != null && executingEntity.TryGetComponent(out prefabComponent))
                context.Add(prefabComponent);
        }

        public void FromCalculationParameters(ITimelineCalculationContext context, ICalculationParameters calculationParameters)
        {
        }
    }
}
