/*
 * Makes an agent chase the player across the node graph. It heads first for the player's tracked
 * position and otherwise follows breadcrumbs left on the agent's current node. The component
 * stores the sleep flag, the activation range and the last targets for savegames, and the behavior
 * reads and rewrites them each turn. CreateAction refreshes the tracked position first and falls
 * back to breadcrumbs only when that position is not fresh. A sleeping agent wakes only when a
 * path to the tracked position exists and its graph distance lies within the activation range.
 */
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior
{
    public class AIMetaAgentHuntingBehaviorComponent : IAIMetaAgentBehaviorComponent
    {
        [IncludeInSavegame]
        public bool IsSleeping { get; set; }

        [IncludeInSavegame]
        public int ActivationRange { get; set; }

        /// <summary>
        /// Stays true from the turn the tracked node id changes until the agent stands on that node
        /// or tracking is lost, so the chase carries on over several turns.
        /// </summary>
        [IncludeInSavegame]
        public bool LastKnownPositionFresh { get; set; }

        [IncludeInSavegame]
        public string PlayerLastKnownPositionID { get; set; }

        [IncludeInSavegame]
        public string LastPlayerBreadCrumbTargetID { get; set; }

        [Core.Compatibility.Annotations.ReSharper.UsedImplicitly]
        public AIMetaAgentHuntingBehaviorComponent()
        {}

        public IAIMetaAgentBehavior GetBehavior()
        {
            return new AIMetaHuntingBehavior(this);
        }

        /// <summary>
        /// All five saved values are copied, so the copy resumes in the same sleep and chase state.
        /// </summary>
        public object Instantiate()
        {
            return new AIMetaAgentHuntingBehaviorComponent {
                IsSleeping = IsSleeping,
                ActivationRange = ActivationRange,
                LastKnownPositionFresh = LastKnownPositionFresh,
                PlayerLastKnownPositionID = PlayerLastKnownPositionID,
                LastPlayerBreadCrumbTargetID = LastPlayerBreadCrumbTargetID,
            };
        }
    }

    public class AIMetaHuntingBehavior : AnAIMetaBehavior
    {
        private readonly AIMetaAgentHuntingBehaviorComponent mAIMetaAgentHuntingBehaviorComponent;
        private CustomGraphNodePathingParameters mCustomGraphNodePathingParameters;

        /// <summary>
        /// Created on first read because it needs the agent's entity. Paths planned with it have
        /// CanMoveOnMissions turned off.
        /// </summary>
        protected override IGraphNodePathingParameters GraphNodePathingParameters => 
            mCustomGraphNodePathingParameters ?? (mCustomGraphNodePathingParameters = new CustomGraphNodePathingParameters (AIMetaGameplayAgent.Entity) { CanMoveOnMissions = false});

        public AIMetaHuntingBehavior(AIMetaAgentHuntingBehaviorComponent aiMetaAgentHuntingBehaviorComponent)
        {
            mAIMetaAgentHuntingBehaviorComponent = aiMetaAgentHuntingBehaviorComponent;
        }

        protected override void OnInit()
        {
            //Nothing to do.
        }

        protected override IAISkillAction CreateAction(IPlayerTracking playerTracking)
        {
            var entity = AIMetaGameplayAgent.Entity;

            // Dropping the path makes a sleeping agent compute it again below, so the activation
            // range check runs again every turn.
            if (mAIMetaAgentHuntingBehaviorComponent.IsSleeping)
            {
                ClearPath();
            }

            if (UpdateLastKnownPlayerPosition(playerTracking))
            {
                var lastKnownPlayerNode = GetGraphNodeFromID(mAIMetaAgentHuntingBehaviorComponent.PlayerLastKnownPositionID);
                if (!HasPath() || !PathLeadsTo(lastKnownPlayerNode.Id))
                {
                    if (GetPathTo(lastKnownPlayerNode) && mAIMetaAgentHuntingBehaviorComponent.IsSleeping)
                    {
                        var pathLength = GraphNodeDistance(GetCurrentGraphNode(), lastKnownPlayerNode);
                        // With ActivationRange 3, a distance of 2 wakes the agent and keeps the
                        // path. A distance of 5, or of 0, clears the path, so the agent ends the
                        // turn still asleep.
                        if (pathLength > 0 && pathLength <= mAIMetaAgentHuntingBehaviorComponent.ActivationRange)
                        {
                            mAIMetaAgentHuntingBehaviorComponent.IsSleeping = false;
                        }
                        else
                        {
                            ClearPath();
                        }
                    }
                }
                // This is reached when pathfinding failed or a sleeping agent stayed asleep.
                if (!HasPath())
                {
                    return EndTurn(entity);
                }
                return MoveToNextNode(entity);
            }

            // The breadcrumb update runs before the sleep check, so the stored breadcrumb target
            // is refreshed even while the agent sleeps.
            if (UpdatePlayerBreadCrumbs(playerTracking) && !mAIMetaAgentHuntingBehaviorComponent.IsSleeping)
            {
                var breadCrumbTargetNode = GetGraphNodeFromID(mAIMetaAgentHuntingBehaviorComponent.LastPlayerBreadCrumbTargetID);
                // A new path is computed only when the current one ends elsewhere. The result of
                // GetPathTo is not checked because the HasPath test below covers a failed search.
                if (!HasPath() || GraphNodePath.Last() != breadCrumbTargetNode)
                {
                    GetPathTo(breadCrumbTargetNode);
                }
                if (!HasPath())
                {
                    return EndTurn(entity);
                }
                return MoveToNextNode(entity);
            }

            return EndTurn(entity);
        }

        /// <summary>
        /// Returns whether the agent should still head for the tracked node. A new node id sets
        /// freshness and standing on that node clears it. Losing tracking stores an empty id and
        /// clears freshness.
        /// </summary>
        private bool UpdateLastKnownPlayerPosition(IPlayerTracking playerTracking)
        {
            var lastKnownPlayerNode = playerTracking.LastKnownPlayerGraphNode;
            if (lastKnownPlayerNode != null)
            {
                if (lastKnownPlayerNode.Id != mAIMetaAgentHuntingBehaviorComponent.PlayerLastKnownPositionID)
                    mAIMetaAgentHuntingBehaviorComponent.LastKnownPositionFresh = true;
                if (lastKnownPlayerNode == GetCurrentGraphNode())
                {
                    mAIMetaAgentHuntingBehaviorComponent.LastKnownPositionFresh = false;
                }
                mAIMetaAgentHuntingBehaviorComponent.PlayerLastKnownPositionID = lastKnownPlayerNode.Id;
            }
            else
            {
                mAIMetaAgentHuntingBehaviorComponent.PlayerLastKnownPositionID = "";
                mAIMetaAgentHuntingBehaviorComponent.LastKnownPositionFresh = false;
            }
            return mAIMetaAgentHuntingBehaviorComponent.LastKnownPositionFresh;
        }

        private bool UpdatePlayerBreadCrumbs(IPlayerTracking playerTracking)
        {
            // Cleared first, so a failed lookup below never leaves an earlier turn's target
            // behind.
            mAIMetaAgentHuntingBehaviorComponent.LastPlayerBreadCrumbTargetID = null;
            var playerEntity = playerTracking.PlayerWorldMapEntity;
            var currentNode = GetCurrentGraphNode();
            // Only breadcrumbs on the node the agent occupies are considered, and a node without
            // the component yields no trail.
            var breadCrumbComponent = currentNode.BreadCrumbComponent;
            if (breadCrumbComponent == null)
            {
                return false;
            }
            BreadCrumbComponent.BreadCrumb userBreadCrumb;
            if (!breadCrumbComponent.TryGetLatestBreadCrumbFor(playerEntity, out userBreadCrumb))
            {
                return false;
            }
            var breadCrumbNode = GetGraphNodeFromID(userBreadCrumb.GraphNodeID);
            if (breadCrumbNode == null)
            {
                return false;
            }
            mAIMetaAgentHuntingBehaviorComponent.LastPlayerBreadCrumbTargetID = breadCrumbNode.Id;
            return true;
        }
    }

}
