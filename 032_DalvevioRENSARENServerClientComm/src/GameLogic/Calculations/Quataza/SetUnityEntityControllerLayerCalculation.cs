/*
 * Sets the Unity layer on an entity's controller through the visual layer. The calculation copies
 * its LayerName into a new result for the entity the base class passes in. The result overrides
 * only CreateVisualizationItem and sends Target and that name to the factory. The name is not
 * checked here, so a null or unknown name reaches the factory as is.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class SetUnityEntityControllerLayerCalculation : ASharedEntityCalculation {
    public string LayerName { get; set; }

    [UsedImplicitly]
    public SetUnityEntityControllerLayerCalculation() {
    }

    protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity) {
      return new SetUnityEntityControllerLayerCalculationResult(entity, LayerName);
    }
  }

  public class SetUnityEntityControllerLayerCalculationResult : ACalculationResult {
    private string mLayerName;

    public SetUnityEntityControllerLayerCalculationResult(Entity target, string layerName) : base(target) {
      mLayerName = layerName;
    }

    public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
      return visualizationItemFactory.CreateSetUnityEntityControllerLayerVisualizationItem(Target, mLayerName);
    }
  }
}
