/*
 * Handles a forced movement that hits an agent which can itself be moved. The struck agent's step
 * is simulated first, then that outcome updates the environment for both the pushing participant
 * and the struck agent.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class ForcedMovementCollisionTypeMoveableAgent : AForcedMovementCollisionType
    {
        private readonly ISimulationParticipant mMoveableAgent;

        public ForcedMovementCollisionTypeMoveableAgent(IForcedMovementSimulationEnvironment simulationEnvironment, ISimulationParticipant simulationParticipant,
            ISimulationParticipant moveableAgent) : base(simulationEnvironment, simulationParticipant)
        {
            mMoveableAgent = moveableAgent;
        }
        public override IForcedMovement ProcessRecursive(IForcedMovementRecursiveMover recursiveMover, IForcedMovementResultBuilder resultBuilder)
        {
            // The same builder is passed on, so records from the struck agent's step land in the
            // same result.
            var simulationResult = recursiveMover.SimulateStep(mMoveableAgent, SimulationEnvironment, resultBuilder);
            return simulationResult.UpdateEnvironment(SimulationEnvironment, SimulationParticipant, mMoveableAgent, resultBuilder);
        }
    }
}
