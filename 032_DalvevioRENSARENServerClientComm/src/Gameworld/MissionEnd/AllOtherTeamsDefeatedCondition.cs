/*
 * Victory condition met for a team once at least two distinct teams have been observed and no
 * entity of any other team remains active. Entities marked to be ignored in death counting are
 * skipped.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class AllOtherTeamsDefeatedCondition : ICondition<VictoryConditionParameters>
  {
    /// <summary>
    /// A latch: once two teams have been seen it stays true. A later state with only one team left,
    /// for example after the others lose their components, still counts as a match that had
    /// opponents.
    /// </summary>
    private bool mHasAtLeastTwoTeams;

    public bool IsFulfilledBy(VictoryConditionParameters conditionParameters)
    {
      var entitiesWithTeamComponents = conditionParameters.EntitySystem.GetEntitiesAndComponent<TeamComponent>().ToList();
      if (!mHasAtLeastTwoTeams) mHasAtLeastTwoTeams = HasAtLeastTwoTeams(entitiesWithTeamComponents);
      // The team being evaluated comes from the parameters, so the same instance can be judged for
      // different teams.
      return mHasAtLeastTwoTeams && !entitiesWithTeamComponents.Any(entry => IsOtherTeamAndAlive(conditionParameters, entry.Key));
    }

    private static bool HasAtLeastTwoTeams(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Entity, TeamComponent>> entitiesWithTeamComponents)
    {
      return entitiesWithTeamComponents.Select(kvp => kvp.Value.Team.ID).Distinct().Count() > 1;
    }

    private static bool IsOtherTeamAndAlive(VictoryConditionParameters conditionParameters, Entity entity)
    {
      TeamComponent teamComponent;
      if (!entity.TryGetComponent(out teamComponent)) return false;
      // Entities with this marker never count as surviving opponents.
      if (entity.HasComponent<IgnoreInDeathCountingVictoryConditions>()) return false;

      bool isOtherTeam = teamComponent.Team.ID != conditionParameters.TeamId;
      // An opponent is alive only if it is not dead or unconscious, not dead or in shock, and not
      // despawned.
      bool isAgentAlive = !entity.IsAgentDeadOrUnconscious() && !entity.IsAgentDeadOrInShock() &&
                          !entity.IsAgentDespawned();
      return isOtherTeam && isAgentAlive;
    }
  }
}
