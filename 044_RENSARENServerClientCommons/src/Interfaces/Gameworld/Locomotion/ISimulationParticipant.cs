/*
 * An agent taking part in a forced-movement simulation, with an id, a grid cell and Move by a
 * delta.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	public interface ISimulationParticipant
	{
		int AgentId { get; }
		IntVector2D GridPosition { get; }

		void Move(IntVector2D delta);
	}
}
