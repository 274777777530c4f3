/*
 * Runs a strategy's simulation and returns the resulting ForcedMovementResult.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	public interface IForcedMovementSimulator
	{
		ForcedMovementResult Simulate(IForcedMovementSimulationStrategy strategy);
	}
}
