/*
 * Holds the state of one impulse-driven forced movement: the owning agent, a shared Velocity, the
 * involved agents and a collision detector. It stays active while the velocity's force is
 * positive, and ReduceForce and Stop change that same Velocity. Adding or removing an agent
 * reports collisions to the result builder only when the involved set changes.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class ForcedMovementSimulationEnvironment : IForcedMovementSimulationEnvironment
    {
        private readonly MoveableAgent mImpulseOwner;
        private readonly InvolvedAgents mInvolvedAgents;
        private readonly IForcedMovementSimulationCollisionDetector mCollisionDetector;
        private readonly Velocity mVelocity;

        private bool mCollision;

        public ISimulationParticipant ImpulseOwner => mImpulseOwner;

        public ForcedMovementSimulationEnvironment(MoveableAgent impulseOwner, Velocity velocity, InvolvedAgents involvedAgents, IForcedMovementSimulationCollisionDetector collisionDetector)
        {
            mImpulseOwner = impulseOwner;
            mVelocity = velocity;
            mInvolvedAgents = involvedAgents;
            mCollisionDetector = collisionDetector;
        }

        public Velocity Velocity => mVelocity;

        /// <summary>
        /// Active only while Force is strictly above zero, so a force of 0 after Stop or repeated
        /// ReduceForce ends activity.
        /// </summary>
        public bool IsActive()
        {
            return mVelocity.Force > 0;
        }

        public IForcedMovementCollisionType DetermineCollisionType(ISimulationParticipant simulationParticipant)
        {
            // Passes itself so the detector can consult this environment alongside the participant
            // and the velocity.
            return mCollisionDetector.DetermineCollisionType(this, simulationParticipant, mVelocity);
        }

        public void ReduceForce()
        {
            mVelocity.ReduceForce();
        }

        public void AddAgentCollision(ISimulationParticipant collider, IForcedMovementResultBuilder resultBuilder)
        {
            // When Add returns false the builder receives nothing.
            if (!mInvolvedAgents.Add(collider))
                return;

            mInvolvedAgents.ForEachProcessCollision(resultBuilder.AddAgentCollision);
        }
        
        public void RemoveAgent(ISimulationParticipant agent, IForcedMovementResultBuilder resultBuilder)
        {
            // Removing the impulse owner halts movement before the set check, so it stops even if
            // the owner was never in the involved set.
            if (agent.AgentId == mImpulseOwner.AgentId)
                mVelocity.Stop();

            if (!mInvolvedAgents.Remove(agent))
                return;

            mInvolvedAgents.ForEachProcessCollision(resultBuilder.AddAgentCollision);
        }

        public void Stop()
        {
            mVelocity.Stop();
        }

        public void MoveAgent(ISimulationParticipant agent)
        {
            // Moves by the velocity's Direction alone; Force is not applied to the step.
            agent.Move(mVelocity.Direction);
        }
    }
}
