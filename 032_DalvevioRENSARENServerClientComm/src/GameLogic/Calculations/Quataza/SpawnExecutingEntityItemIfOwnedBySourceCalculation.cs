/*
 * Queues a spawn of the activity's executing entity at the activity's TargetPosition, but only if
 * the source still owns it. The calculation builds the result with the source as Target and
 * captures the trigger activity context. The ownership test is deferred to ApplyLogicStateChanges.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class SpawnExecutingEntityIfOwnedBySourceCalculation : ASourceCalculation {
    public override void ApplyTo(ActivityParameters activityParameters) {
      Entity executingEntity = activityParameters.ExecutingEntity;
      Entity source = activityParameters.Source;
      IntVector2D targetPosition = activityParameters.TargetPosition;
      // The executing entity, source, target position and context are all read now, so later
      // changes to activityParameters do not reach the result.
      activityParameters.ResultBuilder
                        .AddSourceResult(new SpawnItemIfOwnedBySourceCalculationResult(source, executingEntity, targetPosition, activityParameters.SourceWorkspace.TriggerActivityContext));
    }
  }


  public class SpawnItemIfOwnedBySourceCalculationResult : ACalculationResult {
    private readonly Entity mItem;
    private readonly IntVector2D mPosition;
    private readonly ITriggerActivityContext mContext;

    /// <summary>
    /// The first argument becomes Target, which is the owner checked later. The item is the entity
    /// that would be spawned.
    /// </summary>
    public SpawnItemIfOwnedBySourceCalculationResult(Entity entity, Entity item, IntVector2D atPosition, ITriggerActivityContext context) : base(entity) {
      mPosition = atPosition;
      mItem = item;
      mContext = context;
    }

    public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
      var result = new LogicStateResult();
      // Ownership is checked when the logic state is applied, not when the result is built. If the
      // source no longer owns the item, an empty LogicStateResult is returned and nothing spawns.
      // Otherwise a SpawnItemFromInventoryCalculationResult is queued with the stored position and
      // context.
      if (gameworldInstance.MetaSystemsContext.InventorySystem.OwnsItem(Target, mItem))
        result.AddQueued(new SpawnItemFromInventoryCalculationResult(mItem, mPosition, mContext, true));
      return result;
    }
  }
}
