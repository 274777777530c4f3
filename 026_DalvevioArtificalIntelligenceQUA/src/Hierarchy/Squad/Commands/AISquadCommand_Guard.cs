/*
 * Runs a guard command for a squad through the base command's hooks. The squad-wide OnPrepare
 * clears each member's guard and patrol assignments and sets the status to Moving. The per-agent
 * OnPrepare claims a guard point and adds a goal component holding the guard duty goal. OnUpdate
 * moves the status to Executing once the area is reached, and OnCleanup removes the goal
 * components by their tag. GetRuntimeData copies the tag and range into a runtime data object.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad.Commands
{
    /// <summary>
    /// Quiet guard duty in an area: each member takes the closest free guard point carrying the
    /// tag (any guard point without a tag) that lies within GuardPointRange of it, and keeps the
    /// guard duty goal while the command runs. Members that find no post stay where they are.
    /// </summary>
    public class AISquadCommand_Guard : AnAISquadCommand
    {
        /// <summary>
        /// Shared by CreateGuardGoalComponent and OnCleanup: cleanup removes only components
        /// carrying this tag, so both must use the same string.
        /// </summary>
        private const string COMMAND_GOAL_COMPONENT_TAG = "GUARD_COMMAND_GUARD_DUTY";

        private readonly Tag mGuardPointTag;
        private readonly float mGuardPointRange;

        public Tag GuardPointTag => mGuardPointTag;
        public float GuardPointRange => mGuardPointRange;

        public override ISquadCommandRuntimeData GetRuntimeData()
        {
            var runtimeData = this.CreateRuntimeData<GuardAISquadCommandRuntimeData>();
            runtimeData.GuardPointTag = mGuardPointTag;
            runtimeData.GuardPointRange = mGuardPointRange;
            return runtimeData;
        }

        protected override void OnPrepare(AISquad aiSquad)
        {
            foreach (var agent in aiSquad)
            {
                // Passes keepIfCurrentAoI: true; the per-agent OnPrepare looks for a new guard
                // point only when agent.GuardPoint is still null afterwards.
                ClearGuardAndPatrolAssignments(agent, keepIfCurrentAoI: true);
            }
            SetCommandStatus(AISquadCommandStatus.Moving);
        }

        protected override void OnPrepare(IAIAgent agent)
        {
            // An agent that already has a guard point, or a command without an area, gets no new
            // post but still receives the goal component below.
            if (agent.GuardPoint == null && AreaOfInterest != null)
            {
                // A null tag makes every guard point in the area a candidate.
                var guardPoints = mGuardPointTag == null ? AreaOfInterest.GuardPoints : AreaOfInterest.GetGuardPointsWithTags(mGuardPointTag);
                // Searches from the agent's grid position within mGuardPointRange; a null result
                // leaves the agent without a post.
                var guardPoint = guardPoints.GetClosestGuardPoint(agent.GridPosition, mGuardPointRange);
                if (guardPoint != null)
                {
                    // Setting AssociatedAIAgent is the only step here that ties the point to this
                    // agent.
                    guardPoint.AssociatedAIAgent = agent;
                }
            }
            AddGoalComponentToAgent(agent, CreateGuardGoalComponent());
        }

        protected override void OnUpdate(AISquad aiSquad)
        {
            // Only the change from Moving to Executing happens here; once Executing, the area
            // check is skipped.
            if (CommandStatus == AISquadCommandStatus.Moving && AreaReached(aiSquad))
            {
                SetCommandStatus(AISquadCommandStatus.Executing);
            }
        }

        protected override void OnCleanup(AISquad aiSquad)
        {
            // Removal goes by tag, so goal components added under other tags stay on the agents.
            aiSquad.Apply(agent => RemoveGoalComponentsFromAgent(agent, COMMAND_GOAL_COMPONENT_TAG));
        }

        static AIAgentGoalComponent CreateGuardGoalComponent()
        {
            // Each call builds a new component, so no component object is shared between members.
            return new AIAgentGoalComponent
            {
                Tag = COMMAND_GOAL_COMPONENT_TAG,
                Goals = new List<AIAgentGoalComponent.AIAgentSerializableGoal>
                {
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.AIGoals.GuardDuty, Priority = 607 },
                }
            };
        }

        public AISquadCommand_Guard(AreaOfInterestWrapper areaOfInterest, Tag guardPointTag, float guardPointRange)
            : base(areaOfInterest, 10, AISquadCommandType.Guard)
        {
            mGuardPointTag = guardPointTag;
            mGuardPointRange = guardPointRange;
        }

        public override bool Equals(object obj)
        {
            var other = obj as AISquadCommand_Guard;
            // Compares only the area of interest and the tag; GuardPointRange is not compared. The
            // static Equals call also copes with a null tag on either side.
            return other != null && other.AreaOfInterest == AreaOfInterest && Equals(other.mGuardPointTag, mGuardPointTag);
        }
    }
}
