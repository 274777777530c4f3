/*
 * Supplies the default movement rules for path finding through one shared instance. A link's cost
 * is simply its connection cost, and a link is usable unless its target node is hidden. A node
 * blocks an entity when the node is locked for the entity's faction, or when allies and enemies
 * occupy it at the same time. The constructor is protected and the rules are virtual, so
 * subclasses can change individual rules.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding
{
    public class DefaultGraphNodePathingParameters : IGraphNodePathingParameters
    {
        public static DefaultGraphNodePathingParameters Instance = new DefaultGraphNodePathingParameters();

        protected DefaultGraphNodePathingParameters() { }

        /// <summary>
        /// The parent node is ignored, so path cost is the plain sum of connection costs.
        /// </summary>
        public virtual float GetMovementCost(Node parentNode, IGraphNodeConnection connection)
        {
            return connection.Cost;
        }

        public virtual bool IsLinkFreeForMovement(IGraphNodeConnection graphNodeConnection)
        {
            return !graphNodeConnection.Hidden;
        }

        public virtual bool IsNodeFreeForMovement(Entity entity, IGraphNode graphNode)
        {
            FactionMemberComponent factionMemberComponent;
            // Entities without a faction are never blocked by nodes.
            if (!entity.TryGetComponent(out factionMemberComponent)) return true;

            bool isOccupied = graphNode.IsLockedForAny(factionMemberComponent.FactionId);
            bool isTraversableForAlly = graphNode.OccupyingEntities.Any(a => IsRelationship(a, factionMemberComponent, FactionRelationship.Ally));
            bool isTraversableForEnemy = graphNode.OccupyingEntities.Any(a => IsRelationship(a, factionMemberComponent, FactionRelationship.Enemy));

            // Example: a node holding only allies, or only enemies, is free. A node holding one
            // ally and one enemy is blocked.
            return !isOccupied && !(isTraversableForAlly && isTraversableForEnemy);
        }

        protected bool IsRelationship(Entity otherEntity, FactionMemberComponent factionMemberComponent, FactionRelationship factionRelationship)
        {
            FactionMemberComponent otherFactionMemberComponent;
            // Occupants without a faction never count as ally or enemy.
            if (!otherEntity.TryGetComponent(out otherFactionMemberComponent)) return false;

            return otherFactionMemberComponent.Faction.GetRelationshipTo(factionMemberComponent.Faction) == factionRelationship;
        }
    }
}
