/*
 * Extension methods that read an agent's components through the entity system. They return the
 * agent's action budget, its grid position, its own core, an opposing core and the nearest of the
 * grid cells it occupies. None of them cache anything, so every call queries the entity system
 * again.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons
{
	public static class AgentExtensions
	{
		/// <summary>
		/// Reads the current standard and movement action values and the movement attribute from
		/// the agent's composite, and packs them into an ActionScope.
		/// </summary>
		public static ActionScope GetActionScope(this Agent agent, IEntitySystem entitySystem)
		{
			var agentComposite = entitySystem.GetComponent<Dalvevio.Core.Compatibility.IComposite>(agent);
			var statusValues = agentComposite.SingleComponent<Dalvevio.GameLogic.Framework.IStatusValueContainer>();
			var attributes = agentComposite.SingleComponent<Dalvevio.GameLogic.Attributes.IAttributeContainer>();
			// The cast to int truncates toward zero, so 2.7 becomes 2.
			var actionScope = new ActionScope((int)statusValues[StatusValueDefinitions.StandardActions].Current, (int)statusValues[StatusValueDefinitions.MovementActions].Current, (int)attributes[Attributes.Movement.ID].Value);

            return actionScope;
		}

		public static IntVector2D GetAgentGridPosition(this Agent agent, IEntitySystem entitySystem)
		{
			var agentPosition = entitySystem.GetComponent<IPositionComponent>(agent);
			return agentPosition.GridPosition;
		}

		/// <summary>
		/// Looks for a core on a different team first. If none exists, it falls back to the agent's
		/// own core, so the result is null only when no core matches either test. SingleOrDefault
		/// throws if more than one core matches.
		/// </summary>
		public static Agent GetEnemyCore(this Agent agent, IEntitySystem entitySystem)
		{
			var agentTeamId = entitySystem.GetComponent<TeamComponent>(agent).TeamID;
			var enemyCoreForTeam =
				entitySystem.GetAgentsWithComponent<CoreComponent>()
					.SingleOrDefault(core => entitySystem.GetComponent<TeamComponent>(core).TeamID != agentTeamId);

			return enemyCoreForTeam ??
				   entitySystem.GetAgentsWithComponent<CoreComponent>()
					   .SingleOrDefault(core => entitySystem.GetComponent<TeamComponent>(core).TeamID == agentTeamId);
		}

		/// <summary>
		/// Returns null when no core shares the agent's team. It throws when several cores do.
		/// </summary>
		public static Agent GetOwnCore(this Agent agent, IEntitySystem entitySystem)
		{
			var agentTeamId = entitySystem.GetComponent<TeamComponent>(agent).TeamID;
			return
				entitySystem.GetAgentsWithComponent<CoreComponent>()
					.SingleOrDefault(core => entitySystem.GetComponent<TeamComponent>(core).TeamID == agentTeamId);
		}

		/// <summary>
		/// Sorts the agent's blocked cells by distance to the target and takes the first one. First
		/// throws if the agent blocks no cells.
		/// </summary>
		public static IntVector2D GetNearestPositionTo(this Agent agent, IntVector2D targetPosition, IEntitySystem entitySystem)
		{
			var blockedGridPositions = entitySystem.GetComponent<IPositionComponent>(agent).BlockedGridPositions;
			return blockedGridPositions.OrderByAotCompatible(pos => (pos - targetPosition).Abs()).First();
		}
	}
}
