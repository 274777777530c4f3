/*
 * Asks the visualization factory to restore the default outline on an entity. The calculation
 * ignores its parameters and wraps the entity the base class passes in, in a
 * SetDefaultOutlineColorCalculationResult. That result overrides only CreateVisualizationItem and
 * changes no logic state.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class SetDefaultOutlineColorCalculation : ASharedEntityCalculation {
    public SetDefaultOutlineColorCalculation() {
    }

    protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity) {
      return new SetDefaultOutlineColorCalculationResult(entity);
    }
  }

  public class SetDefaultOutlineColorCalculationResult : ACalculationResult {
    /// <summary>
    /// The target is the only data kept, because the factory call needs nothing else.
    /// </summary>
    public SetDefaultOutlineColorCalculationResult(Entity target) : base(target) {
    }

    public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
      return visualizationItemFactory.CreateSetDefaultOutlineVisualizationItem(Target);
    }
  }
}
