/*
 * Squad attack command that sends a squad toward its area of interest with a goal to engage
 * enemies while moving. Once the area is reached, it swaps that goal for offensive goals.
 * Preparing each agent also picks that agent's role, and only a set fraction of the squad may
 * become flankers; mFlankers holds the flankers chosen so far, and AgentRemoved keeps it in step
 * with the squad. OnUpdate drives a single change from Moving to Executing, and OnCleanup removes
 * the offensive goals again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compatibility.Logging;
using GameLogicIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad.Commands
{
    public class AISquadCommand_Attack : AnAISquadCommand
    {
        private const string COMMAND_GOAL_COMPONENT_OFFENSIVE_TAG = "ATTACK_COMMAND_OFFENSIVE";
        private const string COMMAND_GOAL_COMPONENT_ATTACK_WHILE_MOVING_TAG = "ATTACK_COMMAND_ATTACK_WHILE_MOVING";

        private readonly float mFlankerRatio;
        /// <summary>
        /// Agents that ended up with the Flanker role in OnPrepare; its count is checked against
        /// the allowed number before each new agent gets a role.
        /// </summary>
        List<IAIAgent> mFlankers = new List<IAIAgent>();

        public override ISquadCommandRuntimeData GetRuntimeData()
        {
            var runtimeData = this.CreateRuntimeData<AttackAISquadCommandRuntimeData>();
            runtimeData.FlankerRatio = mFlankerRatio;
            return runtimeData;
        }

        /// <summary>
        /// Dropping the agent from mFlankers frees its flanker slot, so an agent prepared later can
        /// be offered the Flanker role again.
        /// </summary>
        public override void AgentRemoved(IAIAgent agent)
        {
            base.AgentRemoved(agent);
            mFlankers.Remove(agent);
        }

        protected override void OnPrepare(AISquad aiSquad)
        {
            Logger.Debug.Info(string.Format("AISquadCommand_Attack:On_prepare \n Squad {0} attacking player", aiSquad.SquadID));
            // OnUpdate acts only while the status is Moving, so this must be set before the first
            // update.
            SetCommandStatus(AISquadCommandStatus.Moving);
        }

        protected override void OnPrepare(IAIAgent agent)
        {
            ClearGuardAndPatrolAssignments(agent);
            AddGoalComponentToAgent(agent, CreateAttackWhileMovingGoalComponent());
            // The allowed number is truncated, not rounded: 5 agents with a ratio of 0.3 give 1.5,
            // so 1 flanker. A ratio of 0 gives 0, so Flanker is never offered.
            int flankerCount = (int)(agent.AISquad.Count() * mFlankerRatio);
            AIAgentRole[] availableRoles = new AIAgentRole[]
            {
                AIAgentRoles.Flanker,
                AIAgentRoles.Basic,
                AIAgentRoles.Buffer,
                AIAgentRoles.Sniper,
                AIAgentRoles.BlissZombie,
            };

            // Once the quota is met, Flanker is left out, and SetAllowedRole must choose among the
            // other four roles.
            if (mFlankers.Count >= flankerCount)
            {
                availableRoles = new AIAgentRole[]
                {
                    AIAgentRoles.Basic,
                    AIAgentRoles.Buffer,
                    AIAgentRoles.Sniper,
                    AIAgentRoles.BlissZombie,
                };
            }
            var aicontrollerrole = agent.SetAllowedRole(availableRoles);
            // Only an agent that actually received Flanker counts toward the quota; agents with
            // other roles are not tracked.
            if (aicontrollerrole.Equals(AIAgentRoles.Flanker))
            {
                mFlankers.Add(agent);
            }
        }

        protected override void OnUpdate(AISquad aiSquad)
        {
            var status = CommandStatus;

            // Setting Executing inside this branch means arrival is handled once, and later
            // updates skip it.
            if (status == AISquadCommandStatus.Moving && AreaReached(aiSquad))
            {
                aiSquad.Apply(agent =>
                {
                    // The moving goal (priority 615) is removed before the offensive goals (510
                    // and lower) are added.
                    RemoveGoalComponentsFromAgent(agent, COMMAND_GOAL_COMPONENT_ATTACK_WHILE_MOVING_TAG);
                });
                SetCommandStatus(AISquadCommandStatus.Executing);
                AssignOffensiveGoals(aiSquad);
            }
        }

        private void AssignOffensiveGoals(AISquad aiSquad)
        {
            aiSquad.Apply(AssignOffensiveGoalsToAgent);
        }

        private void AssignOffensiveGoalsToAgent(IAIAgent agent)
        {
            AddGoalComponentToAgent(agent, CreateOffensiveGoalComponent());
        }

        protected override void OnCleanup(AISquad aiSquad)
        {
            // Only components tagged as offensive are removed here.
            aiSquad.Apply(RemoveOffensiveGoalsFromAgent);
        }

        private void RemoveOffensiveGoalsFromAgent(IAIAgent agent)
        {
            RemoveGoalComponentsFromAgent(agent, COMMAND_GOAL_COMPONENT_OFFENSIVE_TAG);
        }

        #region data definition

        static AIAgentGoalComponent CreateOffensiveGoalComponent()
        {
            var goalComponent = new AIAgentGoalComponent
            {
                Tag = COMMAND_GOAL_COMPONENT_OFFENSIVE_TAG,
                Goals = new List<AIAgentGoalComponent.AIAgentSerializableGoal>
                {
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = GameLogicIDs.AIGoals.EngageEnemyFromCover, Priority = 510 },
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = GameLogicIDs.AIGoals.FindEnemy, Priority = 508 },
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = GameLogicIDs.AIGoals.IdleRoam, Priority = 501 }
                }
            };
            return goalComponent;
        }

        static AIAgentGoalComponent CreateAttackWhileMovingGoalComponent()
        {
            var goalComponent = new AIAgentGoalComponent
            {
                Tag = COMMAND_GOAL_COMPONENT_ATTACK_WHILE_MOVING_TAG,

                Goals = new List<AIAgentGoalComponent.AIAgentSerializableGoal>
                {
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = GameLogicIDs.AIGoals.EngageEnemyMoving, Priority = 615 },
                }
            };
            return goalComponent;
        }

        #endregion

        #region construtor


        /// <param name="flankerRatio">Ratio of agents capable of flanking in the squad.</param>
        public AISquadCommand_Attack(AreaOfInterestWrapper areaOfInterest,
            float flankerRatio)
            : base(areaOfInterest,
            50, AISquadCommandType.Attack)
        {
            mFlankerRatio = flankerRatio;
        }
        #endregion


        public override bool Equals(object obj)
        {
            if (obj is AISquadCommand_Attack)
            {
                var other = obj as AISquadCommand_Attack;
                // Areas are compared with ==, and two ratios count as equal when they differ by
                // less than 0.01, so 0.25 and 0.255 match.
                if (other.AreaOfInterest == this.AreaOfInterest && Math.Abs(other.mFlankerRatio - mFlankerRatio) < 0.01f)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
