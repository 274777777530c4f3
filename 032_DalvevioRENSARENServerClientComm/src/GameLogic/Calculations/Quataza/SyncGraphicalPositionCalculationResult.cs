/*
 * Captures the target's logical grid cell during ApplyLogicStateChanges and later turns it into an
 * instant-move visualization. The visualization must be created after the logic step. Otherwise
 * mTargetPosition still holds the default IntVector2D.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class SyncGraphicalPositionCalculationResult : ACalculationResult {
    private IntVector2D mTargetPosition;

    public SyncGraphicalPositionCalculationResult(Entity target) : base(target) { }

    public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,IGameworldInstance gameworldInstance) {
      mTargetPosition = Target.GetAgentGridPosition();
      return LogicStateResult.Continue;
    }

    public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
      return visualizationItemFactory.CreateInstantMoveToVisualization(Target, mTargetPosition);
    }
  }
}
