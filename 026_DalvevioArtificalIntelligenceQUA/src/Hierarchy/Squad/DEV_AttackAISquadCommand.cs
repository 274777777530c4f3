/*
 * Squad attack command without role selection. It gives every agent a goal to engage enemies while
 * moving toward the area of interest. When AreaReached reports arrival in OnUpdate, that goal is
 * replaced by offensive goals, which OnCleanup removes again. Equality depends only on the area of
 * interest.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.Core.Compatibility.Functional;
using GameLogicIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad
{
    public class DEV_AttackAISquadCommand : AnAISquadCommand
    {
        private const string COMMAND_GOAL_COMPONENT_OFFENSIVE_TAG = "ATTACK_COMMAND_OFFENSIVE";
        private const string COMMAND_GOAL_COMPONENT_ATTACK_WHILE_MOVING_TAG = "ATTACK_COMMAND_ATTACK_WHILE_MOVING";

        /// <summary>
        /// Uses the base runtime data type, since this command has no extra settings to report.
        /// </summary>
        public override ISquadCommandRuntimeData GetRuntimeData()
        {
            return this.CreateRuntimeData<AnAISquadCommandRuntimeData>();
        }

        protected override void OnPrepare(AISquad aiSquad)
        {
            // OnUpdate looks for arrival only while the status is Moving, so the status must be
            // set before the first update.
            SetCommandStatus(AISquadCommandStatus.Moving);
        }

        protected override void OnPrepare(IAIAgent agent)
        {
            this.ClearGuardAndPatrolAssignments(agent);
            this.AddGoalComponentToAgent(agent, CreateAttackWhileMovingGoalComponent());
        }

        protected override void OnUpdate(AISquad aiSquad)
        {
            var status = CommandStatus;

            // Setting Executing inside this branch makes the goal swap happen only once.
            if (status == AISquadCommandStatus.Moving && AreaReached(aiSquad))
            {
                aiSquad.Apply(agent =>
                {
                    // The moving goal is removed before the offensive goals are added, so after
                    // arrival no agent carries both of this command's components.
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
            // Only the components with the offensive tag are removed here.
            aiSquad.Apply(RemoveOffensiveGoalsFromAgent);
        }

        private void RemoveOffensiveGoalsFromAgent(IAIAgent agent)
        {
            RemoveGoalComponentsFromAgent(agent, COMMAND_GOAL_COMPONENT_OFFENSIVE_TAG);
        }

        #region data definition

        /// <summary>
        /// These are the same goals as in the offensive component of AISquadCommand_Attack, except
        /// that idle roaming has priority 505 instead of 501.
        /// </summary>
        static AIAgentGoalComponent CreateOffensiveGoalComponent()
        {
            var goalComponent = new AIAgentGoalComponent
            {
                Tag = COMMAND_GOAL_COMPONENT_OFFENSIVE_TAG,
                Goals = new List<AIAgentGoalComponent.AIAgentSerializableGoal>
                {
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = GameLogicIDs.AIGoals.EngageEnemyFromCover, Priority = 510 },
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = GameLogicIDs.AIGoals.FindEnemy, Priority = 508 },
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = GameLogicIDs.AIGoals.IdleRoam, Priority = 505 }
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


        public DEV_AttackAISquadCommand(AreaOfInterestWrapper areaOfInterest) : base(areaOfInterest,
            50, AISquadCommandType.Attack)
        {

        }
        #endregion


        public override bool Equals(object obj)
        {
            // The area of interest is compared with ==. The command has no other settings to
            // compare.
            if (obj is DEV_AttackAISquadCommand &&
                (obj as DEV_AttackAISquadCommand).AreaOfInterest == this.AreaOfInterest)
            {
                return true;
            }
            return false;
        }
    }
}
