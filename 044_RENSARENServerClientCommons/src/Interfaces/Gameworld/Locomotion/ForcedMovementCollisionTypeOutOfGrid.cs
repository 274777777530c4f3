/*
 * Handles a participant pushed outside the grid. It is removed from the environment and a removal
 * is recorded, then it is moved and the move is recorded. The move entry is what gets returned.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class ForcedMovementCollisionTypeOutOfGrid : AForcedMovementCollisionType
    {
        public ForcedMovementCollisionTypeOutOfGrid(IForcedMovementSimulationEnvironment simulationEnvironment, ISimulationParticipant simulationParticipant) : base(simulationEnvironment, simulationParticipant)
        {
        }

        public override IForcedMovement ProcessRecursive(IForcedMovementRecursiveMover recursiveMover, IForcedMovementResultBuilder resultBuilder)
        {
            // The result builder is also passed to RemoveAgent. AddAgentRemoval's return value is
            // not kept, because only the later move result is returned.
            this.SimulationEnvironment.RemoveAgent(this.SimulationParticipant, resultBuilder);
            resultBuilder.AddAgentRemoval(this.SimulationParticipant);

            this.SimulationEnvironment.MoveAgent(this.SimulationParticipant);
            return resultBuilder.AddMoveAgent(this.SimulationParticipant);
        }
    }
}
