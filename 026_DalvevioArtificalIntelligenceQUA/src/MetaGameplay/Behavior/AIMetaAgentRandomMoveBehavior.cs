/*
 * Moves an agent each turn to a neighbouring node picked at random, or ends its turn when it
 * cannot move. The component carries no state, so each one just creates a new behavior with
 * nothing to save. CreateAction looks up the agent's current node and ends the turn if an enemy
 * faction occupies it. Otherwise it filters the connected nodes through NodeIsNotLockedOrHidden
 * and hands one of the remaining nodes to a move action.
 */
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using global::RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior
{
    public class AIMetaAgentRandomMoveBehaviorComponent : IAIMetaAgentBehaviorComponent
    {
        public AIMetaAgentRandomMoveBehaviorComponent()
        {}

        public object Instantiate()
        {
            return new AIMetaAgentRandomMoveBehaviorComponent();
        }

        public IAIMetaAgentBehavior GetBehavior()
        {
            return new AIMetaRandomMoveBehavior();
        }
    }

    public class AIMetaRandomMoveBehavior : AnAIMetaBehavior
    {
        protected override IGraphNodePathingParameters GraphNodePathingParameters { get; } = DefaultGraphNodePathingParameters.Instance;

        public AIMetaRandomMoveBehavior()
        {
        }

        protected override void OnInit()
        {
            // nothing to init
        }

        protected override IAISkillAction CreateAction(IPlayerTracking playerTracking)
        {
            var nodeGraphSystem = GameworldInstance.MetaSystemsContext.NodeGraphSystem;
            var entity = AIMetaGameplayAgent.Entity;

            var nodeGraphPositionComponent = entity.GetComponent<NodeGraphPositionComponent>();
            var graphNode = nodeGraphSystem.GetGraphNodeFromId(nodeGraphPositionComponent.NodeId);

            if (graphNode.OccupyingEntities.Any(p => p.IsFactionEnemyTo(entity)))
            {
                // abort! there is an active enemy on this node. This is due to the fact, that the AIMeta entities
                // are updated in random order. 

                return AIMetaSkillActionFactory.CreateMetaEndTurnSkillAction(entity);

            }

            // Only direct neighbours are candidates, and this method does no pathfinding.
            var possibleTargetNodes = graphNode
                .ConnectedGraphNodes
                .Where(NodeIsNotLockedOrHidden)
                .ToList();

            // An isolated node, or one whose neighbours are all hidden or locked for the faction,
            // leads here, and the turn ends with a warning.
            if (!possibleTargetNodes.Any())
                // no where to go to
            {
                Logger.Debug.Warning("AIMetaRandomMoveBehavior.ProcessTurn(): Member cannot move from current node, so we end the turn.");
                return AIMetaSkillActionFactory.CreateMetaEndTurnSkillAction(entity);
            }

            var targetNode = RandomNumberGenerator.SelectRandomItem(possibleTargetNodes);
            // The move action targets the chosen node's entity, not the node object itself.
            return AIMetaSkillActionFactory.CreateMetaMoveSkillAction(entity, targetNode.Entity);
        }

        /// <summary>
        /// Rejects hidden nodes and nodes locked for the agent's own faction id, which is passed as
        /// a one-element array.
        /// </summary>
        private bool NodeIsNotLockedOrHidden(IGraphNode graphNode)
        {
            var factionMemberComponent = base.AIMetaGameplayAgent.AIMetaGameplayAgentComponentContext.FactionMemberComponent;
            return !(graphNode.IsHidden
                   || graphNode.IsLockedForAny(new[] { factionMemberComponent.FactionId}));
        }
    }
}
