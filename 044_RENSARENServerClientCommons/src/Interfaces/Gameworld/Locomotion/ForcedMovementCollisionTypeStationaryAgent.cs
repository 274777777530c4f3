/*
 * Handles a forced movement that hits an agent which cannot move: the simulation stops, the
 * collision with that agent is recorded, and the moving participant is recorded as squashed.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class ForcedMovementCollisionTypeStationaryAgent : AForcedMovementCollisionType
    {
        private readonly ISimulationParticipant mStationaryAgent;

        public ForcedMovementCollisionTypeStationaryAgent(IForcedMovementSimulationEnvironment simulationEnvironment, ISimulationParticipant simulationParticipant,
            ISimulationParticipant stationaryAgent) : base(simulationEnvironment, simulationParticipant)
        {
            mStationaryAgent = stationaryAgent;
        }

        public override IForcedMovement ProcessRecursive(IForcedMovementRecursiveMover recursiveMover, IForcedMovementResultBuilder resultBuilder)
        {
            SimulationEnvironment.Stop();
            resultBuilder.AddAgentCollision(mStationaryAgent);
            // The movement returned is the squash record, not the collision record.
            return resultBuilder.AddAgentSquash(SimulationParticipant);
        }
    }
}
