/*
 * Builds push, pull, self-pull and explosive-push strategies from an actor id, a target id and a
 * force. The explosive push takes no target id.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	public interface IForcedMovementSimulationStrategyFactory
	{
		IForcedMovementSimulationStrategy CreatePushStrategy(int actorId, int targetId, int force);

		IForcedMovementSimulationStrategy CreatePullStrategy(int actorId, int targetId, int force);

		IForcedMovementSimulationStrategy CreateSelfPullStrategy(int actorId, int targetId, int force);

		IForcedMovementSimulationStrategy CreateExplosivePushStrategy(int actorId, int force);
	}
}
