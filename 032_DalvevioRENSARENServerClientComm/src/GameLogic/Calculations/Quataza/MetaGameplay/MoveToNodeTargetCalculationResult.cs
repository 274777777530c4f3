/*
 * Carries out a world map agent's move to a target node and produces its animation. Applying the
 * logic state reads the agent's current node, then asks the node graph system to move the agent
 * while a collector captures the visualization items. On success it records the starting node id
 * and leaves a bread crumb on the starting node. CreateVisualizationItem replays the movement from
 * that starting node followed by the captured items, so it depends on the state change having run
 * first.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using RENSAREN.Core.Compatibility.Logging;
using IVisualizationItem = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization.IVisualizationItem;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class MoveToNodeTargetCalculationResult : ACalculationResult
    {
        /// <summary>
        /// The agent that moves. The base Target holds the destination node entity.
        /// </summary>
        private readonly Entity mAgentToMove;
        private readonly bool mRequiresNodeConnection;
        /// <summary>
        /// Takes GotoNode's return value. When it is false, neither the bread crumb nor the
        /// movement visualization is produced.
        /// </summary>
        private bool mSuccess;
        private IVisualizationQueue mVisualizations;

        private string mStartingGraphNodeID;

        public MoveToNodeTargetCalculationResult(Entity agentToMove, Entity targetNode, bool requiresNodeConnection) :
            base(targetNode)
        {
            mAgentToMove = agentToMove;
            mRequiresNodeConnection = requiresNodeConnection;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var nodeGraphSystem = gameworldInstance.MetaSystemsContext.NodeGraphSystem;
            // Read before GotoNode so it still names the node the agent is leaving.
            var agentNodeGraphId = mAgentToMove.GetGraphNodeId();
            var startingNode = nodeGraphSystem.GetGraphNodeFromId(agentNodeGraphId);

            using (var visualizationItemCollector = new VisualizationItemCollector(gameworldInstance))
            {
                mSuccess = nodeGraphSystem.GotoNode(mAgentToMove, Target, mRequiresNodeConnection);
                mVisualizations = visualizationItemCollector.FetchVisualizationQueue();
            }
            // We keep track of its last graph node id for animation visualization purposes.

            if (mSuccess)
            {
                mStartingGraphNodeID = agentNodeGraphId;

                var campaignEntity = gameworldInstance.CampaignEntity;
                // The current WorldMapTicks status is stored with the bread crumb. With no
                // campaign entity, the stored value is 0.
                float fogOfWarAmount = campaignEntity != null ? campaignEntity.GetStatusValueOrDefault(GameLogicIDs.CampaignStatusValues.WorldMapTicks, 0f) : 0;

                BreadCrumbComponent breadCrumbComponent;
                // The BreadCrumbComponent is created on the starting node the first time an agent
                // leaves it.
                if (!startingNode.Entity.TryGetComponent(out breadCrumbComponent))
                {
                    breadCrumbComponent = new BreadCrumbComponent();
                    entitySystem.AddComponent(startingNode.Entity, breadCrumbComponent);
                }
                breadCrumbComponent.AddBreadCrumb(mAgentToMove, Target, fogOfWarAmount);
            }
            return LogicStateResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            var visualizationQueue = new VisualizationQueue("");
            // A failed move yields an empty queue, and the items captured during the failed
            // attempt are dropped.
            if (mSuccess && !string.IsNullOrEmpty(mStartingGraphNodeID))
            {
                visualizationQueue.Enqueue(visualizationItemFactory.CreateNodeMovementVisualization(mAgentToMove, mStartingGraphNodeID, Target, false));
                visualizationQueue.Enqueue(mVisualizations);
            }
            return visualizationQueue;

        }
    }
}
