/*
 * Passes when the node-graph node that the source occupies holds at least one other entity that
 * the faction system rates as an Enemy of the source. A source without a
 * NodeGraphPositionComponent fails.
 */
using System.Linq;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    public class SourceNodeHasEnemies : ASourceCondition {
        public override bool IsFulfilledBy(ActivityParameters context) {
            NodeGraphPositionComponent nodePositionComponent;
            if (!context.Source.TryGetComponent(out nodePositionComponent)) {
                return false;
            }

            INodeGraphSystem nodeGraphSystem = context.GameworldInstance.MetaSystemsContext.NodeGraphSystem;

            IFactionSystem factionSystem = context.GameworldInstance.MetaSystemsContext.FactionSystem;

            // The source is filtered out first, so its relationship to itself is never queried;
            // neutral or friendly occupants do not count.
            return nodeGraphSystem.GetGraphNodeFromId(nodePositionComponent.NodeId).OccupyingEntities
                .Where(p => p != context.Source)
                .Any(entity => factionSystem.GetRelationship(context.Source, entity) == FactionRelationship.Enemy);
        }
    }
}
