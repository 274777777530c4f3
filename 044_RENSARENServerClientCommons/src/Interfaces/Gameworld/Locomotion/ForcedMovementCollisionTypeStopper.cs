/*
 * Handles a forced movement that ends at a stopper, and the simulation is halted first. If another
 * agent is next in line, it is pushed through the moveable-agent collision. Otherwise the
 * participant itself is moved and recorded. The builder is marked as stopped prematurely when no
 * agent from the given collection stands on the target position.
 */
using Dalvevio.Core.Compatibility.AoT;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class ForcedMovementCollisionTypeStopper : AForcedMovementCollisionType
    {
        private readonly ISimulationParticipant mNextAgent;
        private readonly IEnumerable<ISimulationParticipant> mAdequatAgents;
        private readonly IntVector2D mTargetPosition;

        public ForcedMovementCollisionTypeStopper(IForcedMovementSimulationEnvironment simulationEnvironment, ISimulationParticipant simulationParticipant,
            ISimulationParticipant nextAgent, IEnumerable<ISimulationParticipant> adequatAgents, IntVector2D targetPosition) : base(simulationEnvironment, simulationParticipant)
        {
            mTargetPosition = targetPosition;
            mAdequatAgents = adequatAgents;
            mNextAgent = nextAgent;
        }
        public override IForcedMovement ProcessRecursive(IForcedMovementRecursiveMover recursiveMover, IForcedMovementResultBuilder resultBuilder)
        {
            SimulationEnvironment.Stop();
            // With an agent ahead, the work is handed to the moveable-agent case, which simulates
            // that agent's own step.
            if (mNextAgent != null)
            {
                var collisionType = new ForcedMovementCollisionTypeMoveableAgent(SimulationEnvironment, SimulationParticipant, mNextAgent);
                return collisionType.ProcessRecursive(recursiveMover, resultBuilder);
            }
            SimulationEnvironment.MoveAgent(SimulationParticipant);
            // The agent collection is enumerated here, at processing time, not when the instance
            // is built.
            if (!mAdequatAgents.Select(a => a.GridPosition).ContainsAotCompatible(mTargetPosition)) resultBuilder.StoppedPrematurely();
            return resultBuilder.AddMoveAgent(SimulationParticipant);
        }
    }
}
