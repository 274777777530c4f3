/*
 * Fluent front end that registers per-team victory conditions on a VictoryEvaluator created from
 * the given gameworld.
 */
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class VictoryObserverBuilder
  {
    private readonly VictoryEvaluator mResult;

    public VictoryObserverBuilder(IGameworldInstance gameworld)
    {
      mResult = new VictoryEvaluator(gameworld);
    }

    /// <summary>
    /// Returns the evaluator itself, so conditions added through this builder afterwards still
    /// reach it.
    /// </summary>
    public VictoryEvaluator Build()
    {
      return mResult;
    }

    public VictoryObserverBuilder WithVictoryCondition(int teamId, ICondition<VictoryConditionParameters> condition)
    {
      mResult.Add(teamId, condition);
      return this;
    }
  }
}
