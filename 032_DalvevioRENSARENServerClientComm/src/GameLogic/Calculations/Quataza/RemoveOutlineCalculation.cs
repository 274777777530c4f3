/*
 * Pairs a calculation with a result that only yields a visual. For the entity the base class
 * passes in, the calculation ignores its parameters and builds a RemoveOutlineCalculationResult.
 * That result overrides only CreateVisualizationItem, asking the factory for the remove-outline
 * item of its Target, so no logic state changes here.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class RemoveOutlineCalculation : ASharedEntityCalculation {
    public RemoveOutlineCalculation() {
    }

    protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity) {
      return new RemoveOutlineCalculationResult(entity);
    }
  }

  public class RemoveOutlineCalculationResult : ACalculationResult {
    /// <summary>
    /// Target comes from the entity handed to the calculation above, and it is the only input the
    /// visualization needs.
    /// </summary>
    public RemoveOutlineCalculationResult(Entity target) : base(target) {
    }


    public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
      return visualizationItemFactory.CreateRemoveOutlineVisualizationItem(Target);
    }
  }
}
