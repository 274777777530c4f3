/*
 * Puts a force-patrol goal on AI agents and squads and takes it off again. Adding sets the agent's
 * runtime patrol route, then attaches a goal component tagged FORCE_PATROL_GOAL unless one with
 * that tag is already present; removing detaches the first component with that tag. The squad
 * overloads hand a lambda calling the agent overload to the squad's Apply.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Goals {
    public static class PatrolGoal {
        public static void AddPatrolGoal(this AISquad aiSquad, PatrolRouteWrapper patrolRoute) {
            aiSquad.Apply(a => a.AddPatrolGoal(patrolRoute));
        }

        public static void AddPatrolGoal(this IAIAgent agent, PatrolRouteWrapper patrolRoute) {
            // Runs before the duplicate check, so a repeat call still sets the route without
            // adding a second goal.
            agent.SetPatrolRoute(patrolRoute.RuntimePatrolRoute);
            var patrolGoal = CreatePatrolGoal();

            // With a non-empty new tag this holds only when no component has that tag; an agent
            // without any goal components gets the goal.
            if (agent.AIAgentContext.AIAgentGoalComponents().All(a => string.IsNullOrEmpty(a.Tag) || a.Tag != patrolGoal.Tag)) 
            {
                agent.AIAgentContext.GameworldInstance.MetaSystemsContext.EntitySystem.AddComponent(agent.Entity, patrolGoal);
            }
        }

        public static void RemovePatrolGoal(this AISquad aiSquad) {
            aiSquad.Apply(a => a.RemovePatrolGoal());
        }

        public static void RemovePatrolGoal(this IAIAgent agent) {
            foreach (var goalComponent in agent.AIAgentContext.AIAgentGoalComponents()) {
                if (goalComponent.Tag == "FORCE_PATROL_GOAL") {
                    agent.AIAgentContext.GameworldInstance.MetaSystemsContext.EntitySystem.RemoveComponent(agent.Entity, goalComponent, true);
                    // Returning at once ends the loop over the just-changed collection and removes
                    // at most one component per call.
                    return;
                }
            }
        }

        private static AIAgentGoalComponent CreatePatrolGoal() {
            return new AIAgentGoalComponent {
                Tag = "FORCE_PATROL_GOAL",
                Goals = new List<AIAgentGoalComponent.AIAgentSerializableGoal> 
                {
                    new AIAgentGoalComponent.AIAgentSerializableGoal { GoalID = GameLogicIDs.AIGoals.ForcePatrol, Priority = 1499}
                }
            };
        }
    }
}
