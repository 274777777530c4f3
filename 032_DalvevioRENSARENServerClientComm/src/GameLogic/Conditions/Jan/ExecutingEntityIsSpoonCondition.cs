/*
 * Entity condition that holds only when the executing entity exists and its
 * TemplateReferenceComponent points at the Spoon item id from GameLogicIDs.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class ExecutingEntityIsSpoonCondition : AnEntityCondition, IBaseCondition
    {
        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            var entity = entityCalculationParameters.ExecutingEntity;
            // The short-circuiting && runs the null check and TryGetComponent before Reference is
            // read. An entity without the component fails.
            return entity != null &&
                   entity.TryGetComponent(out TemplateReferenceComponent templateReferenceComponent) &&
                   templateReferenceComponent.Reference == GameLogicIDs.Items.Spoon;
        }
    }
}
