/*
 * Storyboard item that moves a meta-game agent's visual between graph nodes. It either teleports
 * to the target node or walks the road vertices from the start node to the target. The finish
 * callback is fetched first, then either handed to the movement or called directly when the visual
 * entity or road is missing, so every path ends the item.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Visualization.Storyboards.MetaGameplay
{
    public class MoveToNodeVisualizationItem : AVisualizationItem
    {
        private readonly IVisualNodeManager mVisualNodeManager;
        /// <summary>
        /// When true, the start node is not used and the agent is placed at the target node.
        /// </summary>
        private readonly bool mTeleport;
        private readonly int mEntityID;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private string mTargetNodeID;
        private string mStartingGraphNodeID;

        public MoveToNodeVisualizationItem(int entityID, string startingGraphNodeID, string targetNodeID, IVisualNodeManager visualNodeManager, IVisualEntityRegistry visualEntityRegistry, bool teleport = false)
        {
            mStartingGraphNodeID = startingGraphNodeID;
            mTargetNodeID = targetNodeID;
            mVisualEntityRegistry = visualEntityRegistry;
            mTeleport = teleport;
            mVisualNodeManager = visualNodeManager;
            mEntityID = entityID;
        }

        public override void Execute()
        {
            var finishCallback = GetFinishCallback();

            IVisualMetaAgentEntity visualEntity;
            // A missing visual entity is logged as a warning and the item finishes at once.
            if (!mVisualEntityRegistry.TryGet(mEntityID, out visualEntity))
            {
                Logger.Debug.Warning(string.Format("{0}.{1}(): Visual Entity for Entity [{2}] not found.", "MoveToNodeVisualizationItem", "Execute", mEntityID));
                finishCallback();
                return;
            }

            if (mTeleport)
            {
                // The position comes from the target node, so the teleport ends there.
                var startPosition = mVisualNodeManager.NodeIdToWorldPosition(mTargetNodeID);
                visualEntity.MetaAgentController.TeleportTo(startPosition, finishCallback);
            }
            else
            {
                var waypoints = mVisualNodeManager.GetRoadVerticesFromTo(mStartingGraphNodeID, mTargetNodeID);
                // An empty or unfound road is logged as an error and the item finishes without
                // moving.
                if (waypoints.IsEmpty())
                {
                    Logger.Debug.Error(string.Format("{0}.{1}(): Road from {2} to {3} could not be found or has no vertices!", "MoveToNodeVisualizationItem", "Execute", mStartingGraphNodeID, mTargetNodeID));
                    finishCallback();
                    return;
                }

                // Completion is left to the controller, which receives the finish callback.
                visualEntity.MetaAgentController.MoveTo(waypoints, finishCallback);
            }
        }
    }
}
