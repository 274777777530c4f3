/*
 * Wraps the entity the base class hands in into a ReenableWeaponOverridesCalculationResult,
 * ignoring the calculation parameters. The result overrides only CreateVisualizationItem and asks
 * the factory for the re-enable visualization of its Target. Any logic-state step therefore comes
 * from ACalculationResult, and this pair adds only a visual.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class ReenableWeaponOverridesCalculation : ASharedEntityCalculation {
    protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity) { return new ReenableWeaponOverridesCalculationResult(entity); }
  }


  public class ReenableWeaponOverridesCalculationResult : ACalculationResult {
    public ReenableWeaponOverridesCalculationResult(Entity entity) : base(entity) { }

    public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
      return visualizationItemFactory.CreateReenableWeaponOverridesVisualization(Target);
    }
  }
}
