/*
 * Handles a forced-movement step with nothing in the way. The participant is moved in the
 * simulation environment, and the move is added to the result builder, whose return value is
 * passed back.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class ForcedMovementCollisionTypeNoCollision : AForcedMovementCollisionType
    {
        public ForcedMovementCollisionTypeNoCollision(IForcedMovementSimulationEnvironment simulationEnvironment, ISimulationParticipant simulationParticipant) : base(simulationEnvironment, simulationParticipant)
        {
        }

        public override IForcedMovement ProcessRecursive(IForcedMovementRecursiveMover recursiveMover, IForcedMovementResultBuilder resultBuilder)
        {
            // The environment is updated first, then the move is recorded.
            this.SimulationEnvironment.MoveAgent(this.SimulationParticipant);
            return resultBuilder.AddMoveAgent(this.SimulationParticipant);
        }
    }
}
