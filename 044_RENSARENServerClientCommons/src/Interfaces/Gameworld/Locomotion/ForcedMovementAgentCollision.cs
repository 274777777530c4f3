/*
 * Represents a forced-movement outcome in which an agent collided, identified only by its agent
 * id. Equality, hashing and the operators use that id alone, so two instances for the same agent
 * compare equal. This kind cannot drive the simulation, because UpdateEnvironment always throws.
 * Its only effect is to apply the effect's collision effect to the activity parameters.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

    public class ForcedMovementAgentCollision : IForcedMovement
    {
        public ForcedMovementAgentCollision(int agentId)
        {
            this.AgentId = agentId;
        }

        public int AgentId { get; private set; }

        public bool Equals(ForcedMovementAgentCollision other)
        {
            // A null argument is never equal. Otherwise only AgentId is compared.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.AgentId == this.AgentId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so an instance of a derived type never equals this
            // one.
            if (obj.GetType() != typeof (ForcedMovementAgentCollision)) return false;
            return this.Equals((ForcedMovementAgentCollision)obj);
        }

        public override int GetHashCode()
        {
            // The id is the hash, which keeps it consistent with Equals because equal instances
            // share the same id.
            return this.AgentId;
        }
        
        public IForcedMovement UpdateEnvironment(IForcedMovementSimulationEnvironment simulationEnvironment, ISimulationParticipant agent, ISimulationParticipant collider,
            IForcedMovementResultBuilder resultBuilder)
        {
            // Always throws InvalidOperationException. Only call this kind for the apply step,
            // never while updating the simulation environment.
            throw new System.InvalidOperationException("An agent collision may not update the environment");
        }

        public void ApplyToCompositeAndAddToEvaluationResult(int time, IForcedMovementEffect effect, ILocomotionSystem locomotionSystem, ActivityParameters innerActivityParamters)
        {
            // Applies the effect's CollisionEffect to the given activity parameters.
            effect.CollisionEffect.ApplyTo(innerActivityParamters);
        }

        public static bool operator ==(ForcedMovementAgentCollision left, ForcedMovementAgentCollision right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is, and otherwise calls the Equals override.
            return Equals(left, right);
        }

        public static bool operator !=(ForcedMovementAgentCollision left, ForcedMovementAgentCollision right)
        {
            return !Equals(left, right);
        }

        public override string ToString()
        {
            return string.Format("Collision: AgentId: {0}", this.AgentId);
        }
    }
}
