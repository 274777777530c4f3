/*
 * Script condition that passes once every member of every team hostile to any player-controlled
 * team is dead, unconscious or despawned. Members marked with
 * IgnoreInDeathCountingVictoryConditions are left out of the check.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger.ScriptConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ScriptConditions
{
	public class AllHostilesDeadOrPacifiedCondition : IScriptCondition
	{

		#region Implementation of ICondition<in ScriptConditionContext>

		public bool IsFulfilledBy(ScriptConditionContext context)
		{
			var teamComponent = context.GameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
			// An environment entity without a TeamInfoComponent yields false.
			if (teamComponent == null)
			{
				return false;
			}

			// The HashSet merges a team that is hostile to several player teams, so each hostile
			// team is checked only once.
			var hostileTeams = new HashSet<Team>(teamComponent.GetAllPlayerControllerTeams()
											.SelectMany(team => teamComponent.GetAllHostileTeamsForTeam(team)));

			// Having no hostile teams at all does not count as fulfilled.
			if (hostileTeams.Count == 0)
			{
				return false;
			}

			foreach (var hostileTeam in hostileTeams)
			{
				foreach (var member in hostileTeam.Members)
				{
					if (member.HasComponent<IgnoreInDeathCountingVictoryConditions>())
					{
						continue;
					}

					var isAgentDeadOrUnconscious = member.IsAgentDeadOrUnconscious();
					var isAgentDespawned = member.IsAgentDespawned();
					if (!isAgentDeadOrUnconscious
					 && !isAgentDespawned)
					{
						// A single member who is neither dead, unconscious nor despawned ends the
						// check with false.
						return false;
					}
				}
			}

			return true;
		}

		#endregion

	}
}
