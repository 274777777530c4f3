/*
 * Asks the inventory system whether the executing entity can be removed from the calculation's
 * source. The executing entity goes in as the first argument and the source as the second, and the
 * answer is returned unchanged.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class ItemCanBeRemovedFromInventoryCondition : AnEntityCondition
    {
        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            var entity = entityCalculationParameters.ExecutingEntity;
            var source = entityCalculationParameters.Source;
            return entityCalculationParameters.GameworldInstance.MetaSystemsContext.InventorySystem
                .CanItemBeRemovedFromEntity(entity, source);
        }
    }
}
