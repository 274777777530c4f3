/*
 * Passes a configured integer stance to the character controller of an entity through the visual
 * layer. The calculation copies its Stance property into a new result for the entity the base
 * class passes in. The result overrides only CreateVisualizationItem and hands Target and that
 * stance to the factory.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class SetStanceInCharacterControllerCalculation : ASharedEntityCalculation {
    /// <summary>
    /// Used as given. No range is checked here, so the factory receives whatever integer is
    /// configured.
    /// </summary>
    public int Stance { get; set; }

    [UsedImplicitly]
    public SetStanceInCharacterControllerCalculation() {
    }

    protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity) {
      return new SetStanceInCharacterControllerCalculationResult(entity, Stance);
    }
  }

  internal class SetStanceInCharacterControllerCalculationResult : ACalculationResult {
    /// <summary>
    /// Captured when the result is built, so a later change to the calculation's Stance does not
    /// affect results that already exist.
    /// </summary>
    private int mStance;

    public SetStanceInCharacterControllerCalculationResult(Entity target, int stance) : base(target) {
      mStance = stance;
    }

    public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
      return visualizationItemFactory.CreateSetStanceInCharacterControllerVisualizationItem(Target, mStance);
    }
  }
}
