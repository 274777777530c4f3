/*
 * Base for forced-movement collision outcomes: the simulation environment and the moving
 * participant are fixed at construction. Each subclass decides in ProcessRecursive how the
 * collision is applied and returns the movement it records through the builder.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion 
{
    public abstract class AForcedMovementCollisionType : IForcedMovementCollisionType
    {
        protected readonly IForcedMovementSimulationEnvironment SimulationEnvironment;
        protected readonly ISimulationParticipant SimulationParticipant;

        protected AForcedMovementCollisionType(IForcedMovementSimulationEnvironment simulationEnvironment, ISimulationParticipant simulationParticipant)
        {
            SimulationEnvironment = simulationEnvironment;
            SimulationParticipant = simulationParticipant;
        }

        public abstract IForcedMovement ProcessRecursive(IForcedMovementRecursiveMover recursiveMover, IForcedMovementResultBuilder resultBuilder);
    }
}
