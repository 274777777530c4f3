/*
 * Runs a strategy's simulation environments in lockstep. Each round steps every still-active
 * environment once and reduces its force, then moves the result builder to the next step, until no
 * environment is active. A step asks the environment for the collision at the participant's next
 * cell and lets that collision process itself, with this object passed in so the collision can
 * call SimulateStep again recursively.
 */
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class ForcedMovementSimulator : IForcedMovementSimulator, IForcedMovementRecursiveMover
    {
        public ForcedMovementResult Simulate(IForcedMovementSimulationStrategy strategy)
        {
            var simulationEnvironments = strategy.SimulationEnvironments.ToList();
            var builder = new ForcedMovementResultBuilder();
            while (simulationEnvironments.Any(a => a.IsActive()))
            {
                foreach (var simulationEnvironment in simulationEnvironments.Where(simulationEnvironment => simulationEnvironment.IsActive()))
                {
                    SimulateStep(simulationEnvironment.ImpulseOwner, simulationEnvironment, builder);
                    simulationEnvironment.ReduceForce();
                }
                // Called once per round, so movements from all environments in the same round
                // share one step of the result.
                builder.NextStep();
            }
            return builder.Build();
        }

        public IForcedMovement SimulateStep(ISimulationParticipant simulationParticipant, IForcedMovementSimulationEnvironment simulationEnvironment, IForcedMovementResultBuilder resultBuilder)
        {
            var collisionType = simulationEnvironment.DetermineCollisionType(simulationParticipant);
            return collisionType.ProcessRecursive(this, resultBuilder);
        }
    }
}
