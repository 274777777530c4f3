/*
 * Adds predicates on an AI agent context that classify another entity as enemy, ally, neutral or
 * ignored, each reading one flag of the relationship looked up between the two entities' teams.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA {
  public static class AIAgentComponentContextExtensions {

    public static bool IsRelationshipEnemy(this AIAgentContext self, Entity entity) => self.GetRelationship(entity).Hostile;
    public static bool IsRelationshipAlly(this AIAgentContext self, Entity entity) => self.GetRelationship(entity).Friendly;
    public static bool IsRelationshipNeutral(this AIAgentContext self, Entity entity) => self.GetRelationship(entity).Neutral;
    public static bool IsRelationshipIgnored(this AIAgentContext self, Entity entity) => self.GetRelationship(entity).Ignored;

    public static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Relationship GetRelationship(this AIAgentContext self, Entity entity) {
      TeamComponent entityTeamComponent;
      // A null context or an entity without a TeamComponent yields IgnoreRelationship with no
      // lookup; otherwise the team info component relates the agent's team ID to the entity's.
      if(self == null || !entity.TryGetComponent<TeamComponent>(out entityTeamComponent)) {
        return Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Relationship.IgnoreRelationship;
      }
      return self.TeamInfoComponent.GetRelationship(self.TeamComponent.Team.ID, entityTeamComponent.Team.ID);
    }
  }
}
