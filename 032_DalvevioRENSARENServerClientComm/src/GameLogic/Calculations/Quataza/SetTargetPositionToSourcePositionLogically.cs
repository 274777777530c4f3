/*
 * Moves the target entity's logical grid position onto the source's current cell. It then pushes
 * that cell to the visualization factory so the visual position follows the logical one. There is
 * no visualization item of its own.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class SetTargetPositionToSourcePositionLogically : ACalculationResult {
    private readonly Entity mSource;

    public SetTargetPositionToSourcePositionLogically(Entity target,Entity source) : base(target) {
      mSource = source;
    }

    public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,IGameworldInstance gameworldInstance) {
      var sourcePosition = mSource.GetAgentGridPosition();

      // A target without a position component is left untouched, and the result still returns
      // Continue.
      if(!Target.TryGetComponent(out IPositionComponent positionComponent))
        return LogicStateResult.Continue;

      positionComponent.Update(sourcePosition);

      gameworldInstance.VisualizationItemFactory.PushVisualPosition(Target,sourcePosition);


      return LogicStateResult.Continue;
    }
  }
}
