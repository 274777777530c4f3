/*
 * Entity calculation that consumes every pending action of the target through the action system
 * and turns each resulting status value change into a fixed modification result.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class RemoveAllActionsCalculation : AnEntityCalculation
    {
        public RemoveAllActionsCalculation()
        {
        }

        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            var entity = parameters.Target;
            // The action system produces the modifications; this method only wraps each one, so an
            // empty return adds no results.
            var statusValueModifications = parameters.GameworldInstance.ActionSystem.ConsumeAllActions(entity);

            // One FixedStatusValueModificationResult is added per modification, all attributed to
            // the same target entity.
            foreach (var statusValueModification in statusValueModifications)
                parameters.ResultBuilder.AddEntityResult(entity, new FixedStatusValueModificationResult(entity, statusValueModification));
        }
    }
}
