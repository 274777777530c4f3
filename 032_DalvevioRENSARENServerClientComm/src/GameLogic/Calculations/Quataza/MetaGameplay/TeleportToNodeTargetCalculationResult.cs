/*
 * Moves an agent to a target graph node and keeps what that move displays. ApplyLogicStateChanges
 * calls GotoNode on the node graph system inside a VisualizationItemCollector, then stores the
 * success flag and the queue fetched from the collector. CreateVisualizationItem reads those
 * fields, so it must run after the apply step.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class TeleportToNodeTargetCalculationResult : ACalculationResult
    {
        private readonly Entity mAgentToMove;
        private bool mSuccess;
        private IVisualizationQueue mVisualizations;
        private string mStartingGraphNodeId;

        public TeleportToNodeTargetCalculationResult(Entity agentToMove, string startingGraphNodeId, Entity targetNode) : base(targetNode)
        {
            mStartingGraphNodeId = startingGraphNodeId;
            mAgentToMove = agentToMove;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            INodeGraphSystem nodeGraphSystem = gameworldInstance.MetaSystemsContext.NodeGraphSystem;

            // The queue is fetched inside the using block, before the collector is disposed.
            using (var visualizationItemCollector = new VisualizationItemCollector(gameworldInstance))
            {
                mSuccess = nodeGraphSystem.GotoNode(mAgentToMove, Target, false);
                
                mVisualizations = visualizationItemCollector.FetchVisualizationQueue();
            }

            return LogicStateResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            var visualizationQueue = new VisualizationQueue(string.Empty);
            // Visuals appear only when the move succeeded and a starting node id is known;
            // otherwise an empty queue is returned. The movement item comes first, followed by the
            // items collected during the move.
            if (mSuccess && !string.IsNullOrEmpty(mStartingGraphNodeId))
            {
                visualizationQueue.Enqueue(visualizationItemFactory.CreateNodeMovementVisualization(mAgentToMove, mStartingGraphNodeId, Target, true));
                visualizationQueue.Enqueue(mVisualizations);
            }

            return visualizationQueue;
        }
    }
}
