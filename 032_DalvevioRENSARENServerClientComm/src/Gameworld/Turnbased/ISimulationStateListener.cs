/*
 * Receives simulation start, with the gameworld and simulation, and stop, with the winning player
 * ids.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
	public interface ISimulationStateListener
	{
		void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation);
		/// <summary>
		/// The winners arrive as ids; an empty sequence is possible.
		/// </summary>
		void OnStop(IEnumerable<int> victoriousPlayers);
	}
}
