/*
 * Turns a configured component template into an AddComponentCalculationResult for each entity
 * handed to GenerateCalculationResult. The result receives the object returned by
 * Component.Instantiate, not the template held in Component.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// ICalculation that adds a component to an entity. 
    /// PARAMETERS:
    /// reference:component >> <see cref="IInstantiableComponent" />
    /// </summary>
    public class AddComponentCalculation : ASharedEntityCalculation
    {
        public IInstantiableComponent Component { get; set; }

        [UsedImplicitly]
        public AddComponentCalculation() { }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // With no Component set, null is returned and no result is produced for this entity.
            if (Component != null)
            {
                var instance = (IInstantiableComponent)Component.Instantiate();
                return new AddComponentCalculationResult(entity, instance);
            }
            return null;
        }
    }
}
