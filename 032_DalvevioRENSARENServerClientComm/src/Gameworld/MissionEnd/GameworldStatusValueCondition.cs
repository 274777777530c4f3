/*
 * Condition met when the environment entity's status value passes the configured threshold test.
 * The team ID is not used, so every team holding this condition is judged on the same world value.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class GameworldStatusValueCondition : ICondition<VictoryConditionParameters>
  {
    private readonly StatusValueThresholdComparison mComparison;
    private readonly int mStatusValueId;
    private readonly int mStatusValueThreshold;

    public GameworldStatusValueCondition(int statusValueId, int statusValueThreshold, StatusValueThresholdComparison comparison)
    {
      mStatusValueId = statusValueId;
      mStatusValueThreshold = statusValueThreshold;
      mComparison = comparison;
    }

    public bool IsFulfilledBy(VictoryConditionParameters parameters)
    {
      // The check itself, including what the comparison means, is done by
      // CheckStatusValueThreshold on the environment entity.
      return parameters.GameworldInstance.EnvironmentEntity.CheckStatusValueThreshold(mStatusValueId, mStatusValueThreshold, mComparison);
    }
  }
}
