/*
 * Makes an entity give its death cry once. The result looks up the target's death-cry component,
 * adds a bark and a local noise at the target's grid position, then resets and deactivates the
 * component.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Noise;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
  public class DeathCryCalculation : ASourceCalculation
  {
    public override void ApplyTo(ActivityParameters activityParameters)
    {
      var entity = activityParameters.Source;
      // The activity parameters are passed on and stored as the calculation parameters that the
      // noise result needs.
      activityParameters.ResultBuilder.AddSourceResult(
        new DeathCryCalculationResult(entity,activityParameters));
    }
  }

  public class DeathCryCalculationResult : ACalculationResult
  {
    private readonly ICalculationParameters mCalculationParameters;

    public DeathCryCalculationResult(Entity target, ICalculationParameters calculationParameters) : base(target)
    {
      mCalculationParameters = calculationParameters;
    }

    public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
    {
      var result = new LogicStateResult { Result = ControlFlowResult.Continue };

      DeathCryComponent deathCryComponent;

      // An entity without the component yields a Continue result with nothing added.
      if (!Target.TryGetComponent(out deathCryComponent))
      {
        return result;
      }

      // A muffled cry uses the muffled bark path and a noise value of 0. Any other cry type uses
      // the normal bark path and a value of 5. Both share the same bark chance and noise id.
      if (deathCryComponent.DeathCry == DeathCryType.Muffled)
      {
        result.Add(new BarkCalculationResult(Target, "[level]/EnemyGenerics/StateChange/DeathCryMuffled", false, SkillConstants.BarkChances.DeathCry));
        result.Add(new NoiseCalculationResult(Target, Target.GetAgentGridPosition(), GameLogicIDs.Noise.Deathcry, NoiseType.Local, 0, mCalculationParameters, false));
      }
      else
      {
        result.Add(new BarkCalculationResult(Target, "[level]/EnemyGenerics/StateChange/DeathCry", false, SkillConstants.BarkChances.DeathCry));
        result.Add(new NoiseCalculationResult(Target, Target.GetAgentGridPosition(), GameLogicIDs.Noise.Deathcry, NoiseType.Local, 5, mCalculationParameters, false));
      }

      result = ResetDeathCry(result, deathCryComponent);

      return result;
    }

    /// <summary>
    /// Resets the component in place and appends a result that deactivates it. The same result
    /// object is returned with the extra entry.
    /// </summary>
    private LogicStateResult ResetDeathCry(LogicStateResult result, DeathCryComponent component)
    {
      component.Reset();

      result.Add(new ComponentsActivationCalculationResult<DeathCryComponent>(Target,
        ComponentsActivationCalculationResult<DeathCryComponent>.Procedure.Deactivate));

      return result;
    }
  }
}
