/*
 * Queues a source result for the activity's source entity. When that result's single state change
 * is applied, the gameworld's entity service despawns the entity. The state change returns
 * Continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class DespawnWorldObjectCalculation : ASourceCalculation
    {
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            activityParameters.ResultBuilder.AddSourceResult(new DespawnWorldObjectCalculationResult(activityParameters.Source));
        }
    }

    public class DespawnWorldObjectCalculationResult : ACalculationResult
    {
        public DespawnWorldObjectCalculationResult(Entity target) : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Target is the activity source captured when ApplyTo queued this result.
            gameworldInstance.EntityService.DespawnWorldObject(Target);
            return ControlFlowResult.Continue;
        }
    }
}
