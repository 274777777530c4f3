/*
 * Calculation that makes the source entity deselect its current item through the equipment system.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
  public class DeselectCurrentItemCalculation : ASourceCalculation
  {
    public override void ApplyTo(ActivityParameters activityParameters)
    {
      activityParameters.ResultBuilder.AddSourceResult(
        new DeselectCurrentItemCalculationResult(activityParameters.Source));
    }
  }

  public class DeselectCurrentItemCalculationResult : ACalculationResult
  {
    public DeselectCurrentItemCalculationResult(Entity target) : base(target)
    {
    }

    public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
    {
      // All of the work is done by the equipment system. This result adds no other state change.
      gameworldInstance.MetaSystemsContext.EquipmentSystem.DeselectCurrentItem(Target);
      return LogicStateResult.Continue;
    }
  }
}
