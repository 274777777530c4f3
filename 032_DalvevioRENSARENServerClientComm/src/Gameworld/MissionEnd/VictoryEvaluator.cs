/*
 * Holds a list of victory conditions per team and checks them on demand. Evaluate builds fresh
 * parameters for each team. A team wins if any one of its conditions holds, and the mission ends
 * as soon as at least one team has won. Conditions are registered through Add, usually via
 * VictoryObserverBuilder.
 */
using Dalvevio.GameLogic.Framework;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class VictoryEvaluator : IVictoryEvaluator
  {
    /// <summary>
    /// Keyed by team ID; the conditions in each list are combined with OR.
    /// </summary>
    private readonly Dictionary<int, List<ICondition<VictoryConditionParameters>>> mConditionDictionary = new Dictionary<int, List<ICondition<VictoryConditionParameters>>>();
    private readonly IActivePlayers mActivePlayers;
    private readonly Entities.EntitySystem mEntitySystem;
    private readonly IGameworldInstance mGameworldInstance;

    internal VictoryEvaluator(IGameworldInstance gameworldInstance)
    {
      mActivePlayers = gameworldInstance.ActivePlayers;
      mEntitySystem = gameworldInstance.MetaSystemsContext.EntitySystem;
      mGameworldInstance = gameworldInstance;
    }

    public VictoryEvaluationResult Evaluate()
    {
      var victoriousTeams = new List<int>();
      foreach (var kvpConditionList in mConditionDictionary)
      {
        var conditionParameters = new VictoryConditionParametersBuilder()
          .WithTeamId(kvpConditionList.Key)
          .WithActivePlayers(mActivePlayers)
          .WithEntitySystem(mEntitySystem)
          .WithGameworldInstance(mGameworldInstance)
          .Build();
        // Any stops at the first fulfilled condition, so later conditions in the list are not
        // called that round, which matters for conditions that keep state between calls.
        if (kvpConditionList.Value.Any(condition => condition.IsFulfilledBy(conditionParameters)))
          victoriousTeams.Add(kvpConditionList.Key);
      }

      // Several teams can win in the same evaluation; with no winners the result has MissionEnd
      // false and an empty team array.
      return new VictoryEvaluationResultBuilder().WithMissionEnd(victoriousTeams.Any()).WithVictoriousTeams(victoriousTeams.ToArray()).Build();
    }

    public void Add(int teamId, ICondition<VictoryConditionParameters> condition)
    {
      List<ICondition<VictoryConditionParameters>> conditions;
      // The first condition for a team creates its list; adding the same condition twice keeps
      // both entries.
      if (!mConditionDictionary.TryGetValue(teamId, out conditions))
      {
        conditions = new List<ICondition<VictoryConditionParameters>>();
        mConditionDictionary.Add(teamId, conditions);
      }

      conditions.Add(condition);
    }
  }
}
