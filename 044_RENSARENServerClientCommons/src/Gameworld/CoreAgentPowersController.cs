/*
 * Looks up core agents, the ones carrying a CoreComponent, by comparing their TeamComponent team
 * with a given agent's team; both lookups go through FilterCores.
 */
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld
{
	public class CoreAgentPowersController : ICoreAgentPowersController
	{
		private readonly IEntitySystem mEntitySystem;

		public CoreAgentPowersController(IEntitySystem entitySystem)
		{
			mEntitySystem = entitySystem;
		}

		public Agent GetCoreForAgentId(int agentId)
		{
			// The agent's own team is fetched again for each core tested.
			return FilterCores(core => mEntitySystem.GetComponent<TeamComponent>(core).TeamID == mEntitySystem.GetComponent<TeamComponent>(agentId).TeamID);
		}

		public Agent GetEnemyCoreForAgentId(int agentId)
		{
			Agent result = FilterCores(core => mEntitySystem.GetComponent<TeamComponent>(core).TeamID != mEntitySystem.GetComponent<TeamComponent>(agentId).TeamID);
			// With no enemy core, it logs a warning and returns the agent's own core instead,
			// which is itself null when no core matches.
			if (result == null)
			{
				Logger.Warning("No core found for AgentID '{0}'", agentId);
				return GetCoreForAgentId(agentId);
			}
			return result;
		}

		public Agent FilterCores(System.Predicate<Agent> filter)
		{
			return mEntitySystem.GetAgentsWithComponent<CoreComponent>().FirstOrDefaultAotCompatible(core => filter(core));
		}

	}
}
