using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using RENSAREN.Core.Compatibility.Math;
using GameLogicIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad.Commands
{
    /// <summary>
    /// Squad order to hold an area: members take the free guard points carrying the guard point tag
    /// (any guard point when no tag is given), the rest walk the area's patrol routes, and the
    /// squad counts as in position once everyone holds a post or a route.
    /// </summary>
    public class AISquadCommand_Defend : AnAISquadCommand
    {
        private const string COMMAND_GOAL_COMPONENT_TAG = "DEFEND_COMMAND_DEFENSIVE";

        private readonly Tag mGuardPointTag;

        public Tag GuardPointTag => mGuardPointTag;

        public override ISquadCommandRuntimeData GetRuntimeData()
        {
            var runtimeData = this.CreateRuntimeData<DefendAISquadCommandRuntimeData>();
            runtimeData.GuardPointTag = mGuardPointTag;
            return runtimeData;
        }

        protected override void OnPrepare(AISquad aiSquad)
        {
            // Posts and routes inside this area are kept, all others are released.
            foreach (var agent in aiSquad)
            {
                ClearGuardAndPatrolAssignments(agent, keepIfCurrentAoI: true);
            }
            SetCommandStatus(AISquadCommandStatus.Moving);
        }

        /// <summary>
        /// A member without a post takes the closest free guard point with the tag, else joins the
        /// patrol route with the fewest agents.
        /// </summary>
        protected override void OnPrepare(IAIAgent agent)
        {
            if (agent.GuardPoint != null || agent.PatrolRoute != null)
                return;

            var guardPoint = GuardPoints().Where(a => a.Free)
                .OrderBy(a => a.GridPosition.DistanceToSquared(agent.GridPosition)).FirstOrDefault();
            if (guardPoint != null)
            {
                guardPoint.AssociatedAIAgent = agent;
                return;
            }

            var patrolRoute = AreaOfInterest?.PatrolRoutes.OrderBy(a => a.AssignedAIEntities.Count).FirstOrDefault();
            patrolRoute?.AddAgent(agent);
        }

        protected override void OnUpdate(AISquad aiSquad)
        {
            switch (CommandStatus)
            {
                case AISquadCommandStatus.Moving:
                    if (AreaReached(aiSquad))
                    {
                        SetCommandStatus(AISquadCommandStatus.TakingPositions);
                        aiSquad.Apply(agent => AddGoalComponentToAgent(agent, CreateDefensiveGoalComponent()));
                    }
                    break;
                case AISquadCommandStatus.TakingPositions:
                    if (aiSquad.All(InPosition))
                    {
                        SetCommandStatus(AISquadCommandStatus.Executing);
                    }
                    break;
            }
        }

        protected override void OnCleanup(AISquad aiSquad)
        {
            aiSquad.Apply(agent => RemoveGoalComponentsFromAgent(agent, COMMAND_GOAL_COMPONENT_TAG));
        }

        private IEnumerable<GuardPointWrapper> GuardPoints()
        {
            if (AreaOfInterest == null)
                return System.Linq.Enumerable.Empty<GuardPointWrapper>();
            return mGuardPointTag == null ? AreaOfInterest.GuardPoints : AreaOfInterest.GetGuardPointsWithTags(mGuardPointTag);
        }

        /// <summary>
        /// In position: holding a patrol route, or standing on its guard point. A member left
        /// without post or route counts as in position, so it cannot stall the squad.
        /// </summary>
        private bool InPosition(IAIAgent agent)
        {
            if (agent.PatrolRoute != null)
                return true;
            if (agent.GuardPoint == null)
                return true;
            return agent.GridPosition.DistanceTo(agent.GuardPoint.Position) < 1f;
        }

        static AIAgentGoalComponent CreateDefensiveGoalComponent()
        {
            return new AIAgentGoalComponent
            {
                Tag = COMMAND_GOAL_COMPONENT_TAG,
                Goals = new List<AIAgentGoalComponent.AIAgentSerializableGoal>
                {
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = GameLogicIDs.AIGoals.DefendArea, Priority = 608 },
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = GameLogicIDs.AIGoals.GuardDuty, Priority = 607 },
                }
            };
        }

        public AISquadCommand_Defend(AreaOfInterestWrapper areaOfInterest, Tag guardPointTag)
            : base(areaOfInterest, 25, AISquadCommandType.Defend)
        {
            mGuardPointTag = guardPointTag;
        }

        public override bool Equals(object obj)
        {
            var other = obj as AISquadCommand_Defend;
            return other != null && other.AreaOfInterest == AreaOfInterest && Equals(other.mGuardPointTag, mGuardPointTag);
        }
    }
}
