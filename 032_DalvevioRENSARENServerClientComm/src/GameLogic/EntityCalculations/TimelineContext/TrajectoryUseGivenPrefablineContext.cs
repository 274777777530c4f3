/*
 * Context provider that adds a new trajectory prefab component built from its configured
 * PrefabPath, ignoring all entities and parameters.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext
{
    public class TrajectoryUseGivenPrefablineContext : ITimelineContextProvider
    {
        /// <summary>
        /// Copied into a new component on every Provide call; a null path is passed on as null.
        /// </summary>
        public string PrefabPath { get; set; }

        public void Provide(ITimelineCalculationContext context, Entity source, Entity target, Entity executingEntity, IGameworldInstance instance, TrajectoryResult trajectoryResult)
        {
            // A fresh component per call; since Get returns the first match, its order against
            // other providers of this type decides which prefab is seen.
            var selectedItemComponent = new TrajectoryPrefabComponent
            {
                PrefabPath = PrefabPath
            };

            context.Add(selectedItemComponent);
        }

        public void FromCalculationParameters(ITimelineCalculationContext context, ICalculationParameters calculationParameters)
        {
        }
    }
}
