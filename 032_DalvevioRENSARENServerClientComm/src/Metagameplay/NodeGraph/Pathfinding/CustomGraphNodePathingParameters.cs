/*
 * Pathing parameters for one entity that add extra cost to graph moves and block some links. Each
 * move costs the base cost, plus a flat cost for nodes with story battles, plus occupation costs
 * for nodes holding allied or enemy entities, so paths lean away from crowded, contested and
 * mission nodes. A link is refused when IsLockedForAny reports its node locked for the entity's
 * faction ID, when the connection is hidden, or when the node has story battles and moving on
 * missions is not allowed.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding
{
  public class CustomGraphNodePathingParameters : DefaultGraphNodePathingParameters
  {
    public const float ADDITIONAL_PATH_COST_NONE = 0.0f;
    public const float DEFAULT_ADDITIONAL_PATH_COST_MISSION = 1.0f;
    public const float DEFAULT_ADDITIONAL_PATH_COST_FRIENDLY_OCCUPATION_BASE = 1.0f;
    public const float DEFAULT_ADDITIONAL_PATH_COST_FRIENDLY_OCCUPATION_PER_AGENT = 1.0f;
    public const float DEFAULT_ADDITIONAL_PATH_COST_ENEMY_OCCUPATION = 4.0f;

    public bool CanMoveOnMissions { get; set; }
    public float AdditionalPathCostFriendlyOccupationBase { get; set; } = DEFAULT_ADDITIONAL_PATH_COST_FRIENDLY_OCCUPATION_BASE;
    public float AdditionalPathCostFriendlyOccupationPerAgent { get; set; } = DEFAULT_ADDITIONAL_PATH_COST_FRIENDLY_OCCUPATION_PER_AGENT;
    public float AdditionalPathCostEnemyOccupation { get; set; } = DEFAULT_ADDITIONAL_PATH_COST_ENEMY_OCCUPATION;
    public float AdditionalPathCostMission { get; set; } = DEFAULT_ADDITIONAL_PATH_COST_MISSION;

    private readonly Entity mEntity;

    public CustomGraphNodePathingParameters(Entity entity)
    {
      mEntity = entity;
    }

    /// <summary>
    /// Example with defaults: a node with a story battle, two allied occupants and one enemy costs
    /// base + 1 + (1 + 2 x 1) + (4 + 1 x 1), which is base + 9. Without a faction member component
    /// both occupation terms are 0.
    /// </summary>
    public override float GetMovementCost(Node parentNode, IGraphNodeConnection connection)
    {
      var factionMemberComponent = mEntity.GetComponent<FactionMemberComponent>();
      var graphNodePathingCost = base.GetMovementCost(parentNode, connection);
      var missionCost = GetMissionCost(connection);
      var friendlyOccupationCost = GetRelationshipOccupationCost(connection, factionMemberComponent, FactionRelationship.Ally, AdditionalPathCostFriendlyOccupationBase);
      var enemyOccupationCost = GetRelationshipOccupationCost(connection, factionMemberComponent, FactionRelationship.Enemy, AdditionalPathCostEnemyOccupation);
      return graphNodePathingCost + missionCost + friendlyOccupationCost + enemyOccupationCost;
    }

    public override bool IsLinkFreeForMovement(IGraphNodeConnection graphNodeConnection)
    {
      var node = graphNodeConnection.Node;
      var faction = mEntity.GetFaction();
      if (faction != null)
      {
        if (node.IsLockedForAny(faction.ID))
        {
          return false;
        }
      }
      return !graphNodeConnection.Hidden && (CanMoveOnMissions || node.StoryBattles.Count == 0);
    }

    /// <summary>
    /// The flat cost applies once when any matching occupant exists, and the per-agent property is
    /// added for each of them. Both calls use the same per-agent property.
    /// </summary>
    private float GetRelationshipOccupationCost(IGraphNodeConnection connection, FactionMemberComponent factionMemberComponent, FactionRelationship factionRelationship, float additionalPathCost)
    {
      if (factionMemberComponent == null)
      {
        return ADDITIONAL_PATH_COST_NONE;
      }
      var relationships = connection.Node.OccupyingEntities.Where(a => IsRelationship(a, factionMemberComponent, factionRelationship)).ToArray();
      float occupationFlatCost = relationships.Any() ? additionalPathCost : ADDITIONAL_PATH_COST_NONE;
      float occupationPerAgentCost = relationships.Length * AdditionalPathCostFriendlyOccupationPerAgent;
      return occupationFlatCost + occupationPerAgentCost;
    }

    /// <summary>
    /// When CanMoveOnMissions is false, IsLinkFreeForMovement already refuses such nodes during
    /// reachability expansion, so this cost only shapes paths when missions are allowed.
    /// </summary>
    private float GetMissionCost(IGraphNodeConnection connection)
    {
      if (connection.Node.StoryBattles.Count > 0)
      {
        return AdditionalPathCostMission;
      }
      return ADDITIONAL_PATH_COST_NONE;
    }
  }
}
