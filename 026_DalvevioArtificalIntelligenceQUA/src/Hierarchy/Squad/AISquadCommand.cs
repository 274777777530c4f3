/*
 * Extension helpers measure squad members against areas of interest and grid positions, passing
 * area checks on to the area wrapper and the team commander. AnAISquadCommand is the base for
 * squad commands. It holds the area, initiative, type and status, and calls the subclass hooks for
 * prepare, update and cleanup. Prepare and AgentAdded give members a goal component tagged
 * "COMMAND_MOVE_TO_AOI", and Cleanup removes it again, both through the gameworld entity system.
 * CreateRuntimeData records the area id and the class name that AISquad.InitializeCommand uses to
 * rebuild the command.
 */
using System;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using Enumerable = System.Linq.Enumerable;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad {
public static class AISquadCommandExtensions
	{
		public static bool IsAgentInAreaOfInterest(this IAISquadCommand self, IAIAgent agent)
		{
			// A command without an area of interest treats every agent as inside it.
			if (self.AreaOfInterest == null)
			{
				return true;
			}
			var agentPosition = agent.Entity.GetAgentGridPosition();
			return self.AreaOfInterest.Area.Contains(agentPosition);
		}
	}

} // end namespace
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad {
 public static class AISquadExtensions
	{
		public static bool AreInArea(this AISquad self, AreaOfInterestWrapper areaOfInterest)
		{
			return areaOfInterest.AreInArea(self);
		}

		public static bool AreInArea(this List<Entity> self, AreaOfInterestWrapper areaOfInterest)
		{
			return areaOfInterest.AreInArea(self);
		}

		public static int MembersInArea(this AISquad self, AreaOfInterestWrapper areaOfInterest)
		{
			return areaOfInterest.MembersInArea(self);
		}

		public static int MembersInArea(this List<Entity> self, AreaOfInterestWrapper areaOfInterest)
		{
			return areaOfInterest.MembersInArea(self);
		}

		public static AreaOfInterestWrapper GetClosestAreaOfInterest(this AISquad self)
		{
			return self.AITeam.AITeamCommander.GetClosestAreaOfInterest(self);
		}

		public static AreaOfInterestWrapper GetClosestAreaOfInterestByCoG(this AISquad self)
		{
			return self.AITeam.AITeamCommander.GetClosestAreaOfInterestByCoG(self);
		}

		public static float DistanceFromClosestSquadMember(this AISquad self, IntVector2D position)
		{
			// An empty squad returns float.MaxValue, so it loses any search for the smallest
			// distance instead of throwing.
			if (self.IsEmpty())
			{
				return float.MaxValue;
			}

			return self.ClosestSquadMember(position).GridPosition.DistanceTo(position);
		}

		public static IAIAgent ClosestSquadMember(this AISquad self, IntVector2D position)
		{
			// Orders by squared distance, which gives the same order as true distance without a
			// square root. First throws on an empty squad, so the callers above check IsEmpty
			// first.
			return self.OrderBy(a => a.Entity.GetAgentGridPosition().DistanceToSquared(position)).First();
		}

		public static float DistanceFromFurthestSquadMember(this AISquad self, IntVector2D position)
		{
			if (self.IsEmpty())
			{
				return float.MaxValue;
			}

			return self.FurthestSquadMember(position).GridPosition.DistanceTo(position);
		}

		public static IAIAgent FurthestSquadMember(this AISquad self, IntVector2D position)
		{
			return self.OrderByDescending(a => a.Entity.GetAgentGridPosition().DistanceToSquared(position)).First();
		}

		public static float DistanceFromSquadCoG(this AISquad self, IntVector2D position)
		{
			if (self.IsEmpty())
			{
				return float.MaxValue;
			}

			return self.CenterOfGravity.DistanceTo(position);
		}
	}

} // end namespace

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad
{
	public abstract class AnAISquadCommand : IAISquadCommand
	{
		public AISquadCommandStatus CommandStatus { get; private set; }

		public AISquadCommandType CommandType { get; }

		public int Initiative { get; }

		public AreaOfInterestWrapper AreaOfInterest { get; }

		public abstract ISquadCommandRuntimeData GetRuntimeData();

		protected AnAISquadCommand(
			AreaOfInterestWrapper areaOfInterest,
			int initiative,
			AISquadCommandType commandType)
		{
			AreaOfInterest = areaOfInterest;
			Initiative = initiative;
			CommandType = commandType;
		}

		public void Prepare(AISquad aiSquad)
		{
			// The squad-level hook runs before the per-member ones. Each member gets the move goal
			// before its own OnPrepare.
			OnPrepare(aiSquad);
			foreach (var member in aiSquad)
			{
				EnsureMoveToAoIGoalIsPresent(member);
				OnPrepare(member);
			}
		}

		public void Update(AISquad aiSquad)
		{
			OnUpdate(aiSquad);
		}

		public void Cleanup(AISquad aiSquad)
		{
			// The move goal is removed from the members before the subclass's OnCleanup runs.
			aiSquad.Apply(RemoveMoveToAoIGoal);
			OnCleanup(aiSquad);
		}

		/// <summary>
		/// Repeats the per-member part of Prepare, so an agent that joins later gets the same
		/// setup. AgentRemoved does nothing by default and leaves the move goal on the agent.
		/// </summary>
		public virtual void AgentAdded(IAIAgent agent)
		{
			EnsureMoveToAoIGoalIsPresent(agent);
			OnPrepare(agent);
		}

		public virtual void AgentRemoved(IAIAgent agent)
		{
		}

		protected abstract void OnPrepare(AISquad aiSquad);
		protected abstract void OnPrepare(IAIAgent agent);

		protected abstract void OnUpdate(AISquad aiSquad);
		protected abstract void OnCleanup(AISquad aiSquad);

		protected T CreateRuntimeData<T>() where T : AnAISquadCommandRuntimeData, new()
		{
			// A null area gives a null id. CommandType is the runtime class name, which
			// AISquad.InitializeCommand matches by string.
			var runtimeData = new T{
				AreaOfInterest = AreaOfInterest?.RuntimeAreaOfInterestTrigger.Id,
				CommandType = GetType().Name,
			};
			return runtimeData;
		}

		public bool AreaReached(AISquad aiSquad)
		{
			if (AreaOfInterest == null)
			{
				return true;
			}
			// True only when every member is inside the area. An empty squad counts as having
			// reached it.
			return aiSquad.All(InAreaOfInterest);
		}

		protected void SetCommandStatus(AISquadCommandStatus status)
		{
			CommandStatus = status;
		}

		private void EnsureMoveToAoIGoalIsPresent(IAIAgent agent)
		{
			// Returns early if any existing goal component already carries the tag, so the move
			// goal is added at most once.
			if (!agent.AIAgentContext.AIAgentGoalComponents().All(a => a.Tag != "COMMAND_MOVE_TO_AOI"))
			{
				return;
			}
			AddGoalComponentToAgent(agent, CreateMoveToAoIGoalComponent());
		}

		private void RemoveMoveToAoIGoal(IAIAgent agent)
		{
			RemoveGoalComponentsFromAgent(agent,
				"COMMAND_MOVE_TO_AOI"
			);
		}

		private bool InAreaOfInterest(IAIAgent agent)
		{
			return this.IsAgentInAreaOfInterest(agent);
		}

		/// <summary>
		/// Without keepIfCurrentAoI, both assignments are released. With it, each is kept only when
		/// there is no area or it belongs to the current area. If the guard point is kept, the
		/// patrol route is still released. For example, a kept route plus a kept guard point leaves
		/// the agent holding only the guard point.
		/// </summary>
		protected void ClearGuardAndPatrolAssignments(IAIAgent agent, bool keepIfCurrentAoI = false)
		{
			var patrolRoute = agent.PatrolRoute;
			if (patrolRoute != null)
			{
				var shouldKeep = keepIfCurrentAoI && (AreaOfInterest == null || AreaOfInterest.PatrolRoutes.Any(a => a.RuntimePatrolRoute == patrolRoute));
				if (!shouldKeep)
				{
					patrolRoute.AssignedAIEntities.Remove(agent.Entity);
				}
			}
			var guardPoint = agent.GuardPoint;
			if (guardPoint != null)
			{
				var shouldKeep = keepIfCurrentAoI && (AreaOfInterest == null || AreaOfInterest.GuardPoints.Any(a => a.RuntimeGuardPoint == guardPoint));
				if (!shouldKeep)
				{
					guardPoint.AssociatedAIEntity = null;
				}
				else if (patrolRoute != null)
				{
					patrolRoute.AssignedAIEntities.Remove(agent.Entity);
				}
			}
		}

		protected void AddGoalComponentToAgent(IAIAgent agent, AIAgentGoalComponent aiAgentGoalComponent)
		{
			// Skips the add when a component with the same non-empty tag exists. Components with
			// empty tags never block, and a new component with an empty tag is always added.
			if (!agent.AIAgentContext.AIAgentGoalComponents().All(a => string.IsNullOrEmpty(a.Tag) || a.Tag != aiAgentGoalComponent.Tag))
			{
				return;
			}
			agent.AIAgentContext.GameworldInstance.MetaSystemsContext.EntitySystem.AddComponent(agent.Entity, aiAgentGoalComponent);
		}

		protected void RemoveGoalComponentsFromAgent(IAIAgent agent, params AIAgentGoalComponent[] goalComponents)
		{
			var currentComponents = agent.AIAgentContext.AIAgentGoalComponents();
			// Only components that are currently on the agent are removed through the entity
			// system.
			foreach (var component in goalComponents.Where(a => currentComponents.Contains(a)))
			{
				agent.AIAgentContext.GameworldInstance.MetaSystemsContext.EntitySystem.RemoveComponent(agent.Entity, component, true);
			}
		}


		protected void RemoveGoalComponentsFromAgent(IAIAgent agent, params string[] tags)
		{
			var currentComponents = agent.AIAgentContext.AIAgentGoalComponents();
			// Selects the agent's components whose tag is in the list and hands them to the
			// component-array overload.
			RemoveGoalComponentsFromAgent(agent, currentComponents.Where(a => tags.Contains(a.Tag)).ToArray());
		}

		private static AIAgentGoalComponent CreateMoveToAoIGoalComponent()
		{
			return new AIAgentGoalComponent
			{
						Tag = "COMMAND_MOVE_TO_AOI",
						Goals = new List<AIAgentGoalComponent.AIAgentSerializableGoal>
						{
							new AIAgentGoalComponent.AIAgentSerializableGoal{
								GoalID = RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.AIGoals.MoveToAoI,
								Priority = 600
							},
						}
			};
		}

		public override string ToString()
		{
			return $"AISquadCommand[{CommandType}][I({Initiative})]";
		}
	}
}
