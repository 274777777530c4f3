using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	/// <summary>
	/// A strategy describes a series of \c ForcedMovementSimulationStrategies to simulate. Any added environment
	/// is read by the simulation result evaluator to determine which movements to apply to the game world.
	/// </summary>
	public interface IForcedMovementSimulationStrategy
	{
		/// <summary>
		/// Environments run by the simulator, and read again by the result evaluator.
		/// </summary>
		IEnumerable<IForcedMovementSimulationEnvironment> SimulationEnvironments { get; }
	}
}
