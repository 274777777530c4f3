/*
 * Handles a forced movement that runs into cover. It stops the simulation environment, then
 * records a squash for the moving participant and returns that result.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class ForcedMovementCollisionTypeCover : AForcedMovementCollisionType
    {
        public ForcedMovementCollisionTypeCover(IForcedMovementSimulationEnvironment simulationEnvironment, ISimulationParticipant simulationParticipant) : base(simulationEnvironment, simulationParticipant)
        {
        }

        public override IForcedMovement ProcessRecursive(IForcedMovementRecursiveMover recursiveMover, IForcedMovementResultBuilder resultBuilder)
        {
            // The environment is stopped before the squash is recorded.
            this.SimulationEnvironment.Stop();
            return resultBuilder.AddAgentSquash(SimulationParticipant);
        }
    }
}
