/*
 * Base turn logic for an AI agent moving over the meta-gameplay node graph. Init stores the agent,
 * the action factory, the world and the generator, then hands control to the subclass's OnInit.
 * Each ProcessTurn first records whether an enemy shares the agent's node, then asks the
 * subclass's CreateAction for an action. Subclasses plan routes with GetPathTo, which stores the
 * route in GraphNodePath, and follow it step by step with MoveToNextNode, which falls back to
 * ending the turn when the next step is blocked. Pathing rules come from the subclass's
 * GraphNodePathingParameters unless a caller overrides them.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior
{
    public abstract class AnAIMetaBehavior : IAIMetaAgentBehavior
    {
        #region Fields
        protected IAIMetaGameplayAgent AIMetaGameplayAgent;
        protected IAIMetaSkillActionFactory AIMetaSkillActionFactory;
        protected bool EnemyOnCurrentNode;
        protected IGameworldInstance GameworldInstance;
        protected GraphNodePath GraphNodePath;
        protected IRandomNumberGenerator RandomNumberGenerator;
        #endregion

        #region Methods
        /// <summary>
        /// Dependencies are assigned before OnInit runs, so subclass setup can already use them.
        /// </summary>
        public void Init(IAIMetaGameplayAgent aiMetaGameplayAgent, IAIMetaSkillActionFactory aiMetaSkillActionFactory, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
        {
            AIMetaGameplayAgent = aiMetaGameplayAgent;
            RandomNumberGenerator = randomNumberGenerator;
            GameworldInstance = gameworldInstance;
            AIMetaSkillActionFactory = aiMetaSkillActionFactory;
            OnInit();
        }

        public IAISkillAction ProcessTurn(IPlayerTracking playerTracking)
        {
            // Refreshed every turn before CreateAction, so movement checks see the current
            // occupancy of the node.
            UpdateEnemyOccupation();
            return CreateAction(playerTracking);
        }

        private void UpdateEnemyOccupation()
        {
            IGraphNode graphNode = GetCurrentGraphNode();
            FactionMemberComponent factionMemberComponent = AIMetaGameplayAgent.Entity.GetComponent<FactionMemberComponent>();
            // True if at least one occupant of the agent's node belongs to a faction that regards
            // the agent's faction as an enemy.
            EnemyOnCurrentNode = graphNode.OccupyingEntities.Any(a => IsEnemyWorldMapAgent(a, factionMemberComponent));
        }

        protected IAISkillAction EndTurn(Entity entity)
        {
            return AIMetaSkillActionFactory.CreateMetaEndTurnSkillAction(entity);
        }

        protected IGraphNode GetCurrentGraphNode()
        {
            return GameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(AIMetaGameplayAgent.Entity.GetGraphNodeId());
        }

        protected bool HasPath()
        {
            // The path must exist, contain at least one node and still be marked valid.
            return GraphNodePath != null && GraphNodePath.Any() && GraphNodePath.Valid;
        }

        protected bool GetPathTo(IGraphNode targetNode, IGraphNodePathingParameters overridePathingParameters = null)
        {
            IGraphNodePathingParameters graphNodePathingParameters = overridePathingParameters ?? GraphNodePathingParameters;
            GraphNodePath = GameworldInstance.MetaSystemsContext.NodeGraphSystem.NodeGraphPathFinder.FindPath(AIMetaGameplayAgent.Entity, GetCurrentGraphNode(), targetNode, graphNodePathingParameters);
            // Success means only that the found path has nodes; its Valid flag is not checked
            // here.
            return GraphNodePath.Any();
        }

        protected bool PathLeadsTo(string id)
        {
            IGraphNode graphNode = GameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(id);
            if (graphNode == null)
                return false;

            // An unknown id gives false instead of comparing against a null target.
            return PathLeadsTo(graphNode);
        }

        protected bool PathLeadsTo(IGraphNode graphNode)
        {
            // The target is compared by reference, since == on an interface type is reference
            // equality.
            return HasPath() && GraphNodePath.GraphNodeTarget == graphNode;
        }

        protected void ClearPath()
        {
            // Uses EmptyPath instead of null, so later calls that read GraphNodePath.Any() still
            // have an object to call it on.
            GraphNodePath = GraphNodePath.EmptyPath;
        }

        protected bool GetPathTo(string targetNodeID)
        {
            // For a null, empty or unknown id, false is returned and the stored path is left
            // unchanged.
            if (string.IsNullOrEmpty(targetNodeID))
                return false;

            IGraphNode graphNodeFromId = GameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(targetNodeID);
            if (graphNodeFromId == null)
                return false;
            
            return GetPathTo(graphNodeFromId);
        }

        protected IAISkillAction MoveToNextNode(Entity entity)
        {
            // If an enemy shares the node, the path is empty, or the next node is blocked, the
            // turn ends and the path is not consumed.
            if(!CanMoveToNextNode(entity))
                return EndTurn(entity);
            
            // Pop removes the next node from the path, so each successful call advances the route
            // by one node.
            return AIMetaSkillActionFactory.CreateMetaMoveSkillAction(entity, GraphNodePath.Pop().Entity);
        }

        protected bool CanMoveToNextNode(Entity entity)
        {
            // Peek inspects the next node without removing it, so a blocked step can be retried on
            // a later turn.
            return !EnemyOnCurrentNode && GraphNodePath.Any() && NextNodeFreeForMovement(entity, GraphNodePath.Peek());
        }

        protected bool IsEnemyWorldMapAgent(Entity otherEntity, FactionMemberComponent ownFactionMemberComponent)
        {
            FactionMemberComponent factionMemberComponent;
            // Entities without a faction component are never treated as enemies.
            if (!otherEntity.TryGetComponent(out factionMemberComponent))
                return false;

            return factionMemberComponent.Faction.GetRelationshipTo(ownFactionMemberComponent.Faction) == FactionRelationship.Enemy;
        }

        private bool NextNodeFreeForMovement(Entity entity, IGraphNode graphNode)
        {
            // Uses the subclass's default parameters even when GetPathTo was called with an
            // override.
            return GraphNodePathingParameters.IsNodeFreeForMovement(entity, graphNode);
        }

        protected IGraphNode GetGraphNodeFromID(string breadCrumbGraphNodeId)
        {
            return GameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(breadCrumbGraphNodeId);
        }

        protected int GraphNodeDistance(IGraphNode a, IGraphNode b)
        {
            return GameworldInstance.MetaSystemsContext.NodeGraphSystem.NodeGraphPathFinder.NodeDistance(a, b);
        }

        protected abstract void OnInit();
        protected abstract IAISkillAction CreateAction(IPlayerTracking playerTracking);
        #endregion

        #region Properties
        protected abstract IGraphNodePathingParameters GraphNodePathingParameters { get; }
        #endregion
    }
}
