using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
	/// <summary>
	/// Gameworld state listener for applying the initial day night cycle
	/// </summary>
	public class ApplyInitialDayNightCycleStateListener : ISimulationStateListener
	{
		/// <summary>
		/// Called when the simulation starts.
		/// </summary>
		/// <param name="gameworldInstance">The gameworld instance.</param>
		/// <param name="simulation"></param>
		public void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation)
		{
			// Assumes a day/night system is registered in the meta systems context.
			gameworldInstance.MetaSystemsContext.Get<IDayNightCycleSystem>().ApplyInitialDayNightCycle();
		}

		/// <summary>
		/// Called when the simulation stops.
		/// </summary>
		/// <param name="victoriousPlayers"></param>
		public void OnStop(IEnumerable<int> victoriousPlayers)
		{
		}
	}
}
