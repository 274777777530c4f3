/*
 * A forced-movement outcome that removes an agent, identified only by its agent id. Equality,
 * hashing and the operators use that id alone. UpdateEnvironment always throws, so this kind is
 * only usable in the apply step. That step hands the effect's RemoveEffect to the activity
 * parameters.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class ForcedMovementRemoveAgent : IForcedMovement
    {
        public ForcedMovementRemoveAgent(int agentId)
        {
            this.AgentId = agentId;
        }

        public int AgentId { get; private set; }

        public bool Equals(ForcedMovementRemoveAgent other)
        {
            // A null argument is never equal. Otherwise only AgentId decides.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.AgentId == this.AgentId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so a derived-type instance never equals this one.
            if (obj.GetType() != typeof (ForcedMovementRemoveAgent)) return false;
            return this.Equals((ForcedMovementRemoveAgent)obj);
        }

        public override int GetHashCode()
        {
            // The hash is the id, which matches Equals.
            return this.AgentId;
        }
        
        public IForcedMovement UpdateEnvironment(IForcedMovementSimulationEnvironment simulationEnvironment, ISimulationParticipant agent, ISimulationParticipant collider,
            IForcedMovementResultBuilder resultBuilder)
        {
            // Always throws InvalidOperationException when reached during the environment update.
            throw new System.InvalidOperationException("RemoveAgent is not able to update simulation environment");
        }

        public void ApplyToCompositeAndAddToEvaluationResult(int time, IForcedMovementEffect effect, ILocomotionSystem locomotionSystem, ActivityParameters innerActivityParamters)
        {
            // Applies the effect's RemoveEffect to the given activity parameters.
            effect.RemoveEffect.ApplyTo(innerActivityParamters);
        }

        public static bool operator ==(ForcedMovementRemoveAgent left, ForcedMovementRemoveAgent right)
        {
            // The static object.Equals returns true for two nulls and false for one null, and
            // otherwise calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(ForcedMovementRemoveAgent left, ForcedMovementRemoveAgent right)
        {
            return !Equals(left, right);
        }

        public override string ToString()
        {
            return string.Format("Removed AgentId: {0}", this.AgentId);
        }
    }
}
