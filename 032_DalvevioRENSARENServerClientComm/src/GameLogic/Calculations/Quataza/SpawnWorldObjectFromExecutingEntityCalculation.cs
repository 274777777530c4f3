/*
 * Builds a SpawnWorldObjectCalculationResult from the activity's executing entity, TargetPosition
 * and trigger activity context, and adds it as a source result. The spawn itself is left to that
 * result.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class SpawnWorldObjectFromExecutingEntityCalculation : ASourceCalculation {
    public override void ApplyTo(ActivityParameters activityParameters) {
      var executingEntity = activityParameters.ExecutingEntity;
      var position = activityParameters.TargetPosition;
      var context = activityParameters.SourceWorkspace.TriggerActivityContext;
      var result = new SpawnWorldObjectCalculationResult(executingEntity, position, context);
      activityParameters.ResultBuilder.AddSourceResult(result);
    }
  }
}
