/*
 * Creates, for each entity the shared calculation runs on, a result that only supplies a
 * visualization item. The item comes from the factory's disable-weapon-overrides method for that
 * entity. No logic or state-change method is overridden here.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class DisableWeaponOverridesCalculation : ASharedEntityCalculation
    {
        [UsedImplicitly]
        public DisableWeaponOverridesCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new DisableWeaponOverridesCalculationResult(entity);
        }
    }
    
    public class DisableWeaponOverridesCalculationResult : ACalculationResult
    {
        public DisableWeaponOverridesCalculationResult(Entity entity) : base(entity)
        {
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateDisableWeaponOverridesVisualizationItem(Target);
        }
    }
}
