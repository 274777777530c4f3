/*
 * Squad defend command that staffs an area of interest's guard points and patrol routes from the
 * squad, then gives every agent defensive goals once the area is reached. OnPrepare(AISquad) does
 * all the assignment work up front and sets Moving; the per-agent OnPrepare is empty. OnUpdate
 * moves from Moving to TakingPositions on arrival, and from TakingPositions to Executing once
 * InPosition holds for every agent. OnCleanup removes the defensive goal component by its tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using GameLogicIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad
{
    public class DEV_DefendAISquadCommand : AnAISquadCommand
    {
        private const string COMMAND_GOAL_COMPONENT_TAG = "DEFEND_COMMAND_DEFENSIVE";

        public override ISquadCommandRuntimeData GetRuntimeData()
        {
            return this.CreateRuntimeData<AnAISquadCommandRuntimeData>();
        }

        protected override void OnPrepare(AISquad aiSquad)
        {
            foreach (var agent in aiSquad)
            {
                // Passing keepIfCurrentAoI false clears an assignment even when it belongs to this
                // same area.
                ClearGuardAndPatrolAssignments(agent, keepIfCurrentAoI : false);
            }

            // Only guard points with the Guard tag count toward the requirement. For example, a
            // minimum of 3 with 1 such point occupied leaves 2 missing, while a result of zero or
            // less skips assignment.
            int requiredGuardPointsCount = AreaOfInterest.MinOccupiedGuardPoints[Tags.GuardPoint.Guard];

            var occupiedGuardPoints = AreaOfInterest.GuardPoints.Where(a => a.GuardPointTags.Contains(Tags.GuardPoint.Guard))
                .Where(a => !a.Free).Count();

            int missingGuardPoints = requiredGuardPointsCount - occupiedGuardPoints;
            if (missingGuardPoints > 0)
            {
                // The list is copied with ToList before the loop, because assigning an agent
                // changes Free. The loop stops early once no unassigned member is left or the
                // missing count is filled.
                foreach (var guardPoint in AreaOfInterest.GuardPoints.Where(a => a.Free).ToList())
                {
                    // Agents are taken in squad order, choosing the first with neither a guard
                    // point nor a patrol route. When no such agent is left, the remaining free
                    // points stay empty.
                    var agent = aiSquad.FirstOrDefault(a => a.GuardPoint == null && a.PatrolRoute == null);
                    if (agent == null)
                        break;
                    guardPoint.AssociatedAIAgent = agent;
                    if (--missingGuardPoints <= 0)
                        break;
                }
            }

            int requiredMinAgentsGuardingRoute = AreaOfInterest.MinAgentsPerPatrolRoute;
            var patrolRoutes = AreaOfInterest.PatrolRoutes;

            int assignedMinimumEntityCountOnPatrolRoutes =
                patrolRoutes.Sum(a => a.AssignedAIEntities.Count);
            // The minimum is compared with the total assigned across all routes together, not per
            // route. A minimum of 4 with 1 agent assigned on any route leaves 3 missing.
            int missingAgents = requiredMinAgentsGuardingRoute - assignedMinimumEntityCountOnPatrolRoutes;


            var validPatrolRoutes = patrolRoutes;

            var availableAgents = aiSquad.Where(a => a.GuardPoint == null && a.PatrolRoute == null).ToList();
            // Each pass gives one available agent to each route in turn, then recomputes the
            // missing count and the available agents from the squad. The loop ends when there are
            // no routes, the minimum is met, or no unassigned agent remains.
            while (patrolRoutes.Count > 0f && (missingAgents > 0) && availableAgents.Any())
            {
                foreach (var patrolRoute in validPatrolRoutes)
                {
                    var validAgent = availableAgents.FirstOrDefault();
                    // If agents run out partway through a pass, the later routes get no agent in
                    // that pass.
                    if (validAgent == null)
                        break;
                    patrolRoute.AddAgent(validAgent);
                    availableAgents.Remove(validAgent);
                }

                assignedMinimumEntityCountOnPatrolRoutes =
                    patrolRoutes.Sum(a => a.AssignedAIEntities.Count);
                missingAgents = requiredMinAgentsGuardingRoute - assignedMinimumEntityCountOnPatrolRoutes;
                availableAgents = aiSquad.Where(a => a.GuardPoint == null && a.PatrolRoute == null).ToList();
            }

            SetCommandStatus(AISquadCommandStatus.Moving);
        }


        protected override void OnPrepare(IAIAgent agent)
        {
        }

        protected override void OnUpdate(AISquad aiSquad)
        {
            switch (CommandStatus)
            {
                case AISquadCommandStatus.Moving:
                    if (AreaReached(aiSquad))
                    {
                        SetCommandStatus(AISquadCommandStatus.TakingPositions);
                        AssignDefensiveGoals(aiSquad);
                    }
                    break;
                case AISquadCommandStatus.TakingPositions:


                    // All is true for an empty squad, so a squad with no agents moves to Executing
                    // on this update.
                    if (aiSquad.All(InPosition))
                    {
                        SetCommandStatus(AISquadCommandStatus.Executing);
                    }
                    

                    break;
            }
        }


        protected override void OnCleanup(AISquad aiSquad)
        {
            RemoveDefensiveGoals(aiSquad);
        }

        private void AssignDefensiveGoals(AISquad aiSquad)
        {
            aiSquad.Apply(AssignDefensiveGoalsToAgent);
        }

        private void AssignDefensiveGoalsToAgent(IAIAgent agent)
        {
            AddGoalComponentToAgent(agent, CreateDefensiveGoalComponent());
        }

        private void RemoveDefensiveGoals(AISquad aiSquad)
        {
            aiSquad.Apply(RemoveDefensiveGoalsFromAgent);
        }

        private void RemoveDefensiveGoalsFromAgent(IAIAgent agent)
        {
            RemoveGoalComponentsFromAgent(agent, COMMAND_GOAL_COMPONENT_TAG);
        }

        /// <summary>
        /// The agent must report being inside the command area. Beyond that, it is in position when
        /// it is at a set guard point, has a patrol route set, or has nothing left to occupy.
        /// </summary>
        bool InPosition(IAIAgent agent)
        {
            var state = agent.AIAgentStateController.AIAgentState;
            if (!(state[GOAP.StateValueLogic.AIAgentStateValueDefinitions.IsInSquadCommandArea] > 0f))
                return false;


            float guardDistance = state[GOAP.StateValueLogic.AIAgentStateValueDefinitions.GuardPointDistance];
            // Only distances in [0, 1) count as being at the guard point, so a negative distance
            // means not there.
            bool isAtGuardPoint = guardDistance < 1f && guardDistance >= 0f;
            bool hasGuardSetTarget = state[GOAP.StateValueLogic.AIAgentStateValueDefinitions.GuardPointIsSet] > 0f;

            bool isGuardingPOI = isAtGuardPoint && hasGuardSetTarget;
            var freeAvailable = AreaOfInterest.GuardPoints.Any(a => a.Free == true);

            var hasPatrolRoutes = AreaOfInterest.PatrolRoutes.Any();

            var hasPatrolRouteSet = state[GOAP.StateValueLogic.AIAgentStateValueDefinitions.PatrolRouteSet] > 0f;

            bool allTargetsNotSet = !isAtGuardPoint && !hasGuardSetTarget && !freeAvailable;

            // With no patrol route set or present in the area, no guard point reached, no guard
            // target, and no free guard point, there is nothing to occupy, so the agent counts as
            // in position.
            if ((!hasPatrolRouteSet && !hasPatrolRoutes) && allTargetsNotSet)
                return true;

            // Example: distance 0.4 with GuardPointIsSet 1 gives true. Distance 3 with no guard
            // target and no patrol route set gives false while a free guard point exists.
            return isGuardingPOI || hasPatrolRouteSet;
        }

        #region data definition

        /// <summary>
        /// DefendArea ranks just above GuardDuty, at 608 against 607.
        /// </summary>
        static AIAgentGoalComponent CreateDefensiveGoalComponent()
        {
            var goalComponent = new AIAgentGoalComponent
            {
                Tag = COMMAND_GOAL_COMPONENT_TAG,
                Goals = new List<AIAgentGoalComponent.AIAgentSerializableGoal>
                {
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = GameLogicIDs.AIGoals.DefendArea, Priority = 608 },
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = GameLogicIDs.AIGoals.GuardDuty, Priority = 607 },

                }
            };
            return goalComponent;
        }
        #endregion

        #region constructor


        public DEV_DefendAISquadCommand(AreaOfInterestWrapper areaOfInterest) :
            base(areaOfInterest,
            25, AISquadCommandType.Defend)
        {

        }
        #endregion

        public override bool Equals(object obj)
        {
            if (obj is DEV_DefendAISquadCommand &&
                (obj as DEV_DefendAISquadCommand).AreaOfInterest == this.AreaOfInterest)
            {
                return true;
            }
            return false;
        }
    }
}
