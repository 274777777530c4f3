/*
 * Releases the source entity from being carried. The calculation queues a source result for the
 * activity's source, and applying that result asks the gameworld's ICarryBodySystem to remove that
 * entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class RemoveSourceAsCarriedBodyCalculation : ASourceCalculation
    {
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            // Because it is registered as a source result, the result's Target is the activity's
            // source entity.
            activityParameters.ResultBuilder.AddSourceResult(new RemoveCarriedBodyCalculationResult(activityParameters.Source));
        }
    }

    public class RemoveCarriedBodyCalculationResult : ACalculationResult
    {
        public RemoveCarriedBodyCalculationResult(Entity target) : base(target)
        {
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The carry system is looked up each time the result is applied rather than stored.
            gameworldInstance.Get<ICarryBodySystem>().RemoveCarriedEntity(Target);

            return LogicStateResult.Continue;
        }
    }
}
