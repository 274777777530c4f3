/*
 * Calculation that asks the running simulation to check whether the battle has ended and, if so,
 * to end it. Outside a battle simulation it only logs an error.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
  public class CheckAndExecuteBattleEndCalculation : ASourceCalculation
  {
    public override void ApplyTo(ActivityParameters activityParameters)
    {
      // The result targets the activity's source entity.
      activityParameters.ResultBuilder.AddSourceResult(
        new CheckAndExecuteBattleEndCalculationResult(activityParameters.Source));
    }
  }

  public class CheckAndExecuteBattleEndCalculationResult : ACalculationResult
  {
    public CheckAndExecuteBattleEndCalculationResult(Entity target) : base(target)
    {
    }

    public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
    {
      var battleSim = gameworldInstance.Simulation as BattleSimulation;
      if (battleSim != null)
        battleSim.CheckAndExecuteBattleEnd();
      else
      {
        global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error(
          $"{nameof(CheckAndExecuteBattleEndCalculationResult)}, {nameof(ApplyLogicStateChanges)}: Simulation is not a {nameof(BattleSimulation)}!");
      }

      // Continue is returned in both branches, so a wrong simulation type logs but never stops the
      // caller.
      return LogicStateResult.Continue;
      }
  }
}
