/*
 * A forced-movement outcome that squashes an agent, identified only by its agent id. Equality,
 * hashing and the operators use the id alone. Unlike the removal and collision kinds,
 * UpdateEnvironment does not throw. It adds a squash for the agent and returns it. The apply step
 * passes the effect's SquashEffect to the activity parameters.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class ForcedMovementSquashAgent : IForcedMovement
    {
        public ForcedMovementSquashAgent(int agentId)
        {
            this.AgentId = agentId;
        }

        public int AgentId { get; private set; }

        public bool Equals(ForcedMovementSquashAgent other)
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
            // An exact type match is required, so a derived-type instance never equals this one.
            if (obj.GetType() != typeof (ForcedMovementSquashAgent)) return false;
            return this.Equals((ForcedMovementSquashAgent)obj);
        }

        public override int GetHashCode()
        {
            // The hash is the id, which is consistent with Equals.
            return this.AgentId;
        }
        
        public IForcedMovement UpdateEnvironment(IForcedMovementSimulationEnvironment simulationEnvironment, ISimulationParticipant agent, ISimulationParticipant collider,
            IForcedMovementResultBuilder resultBuilder)
        {
            // Only the result builder is touched here, and the simulation environment is left as
            // it is.
            return resultBuilder.AddAgentSquash(agent);
        }

        public void ApplyToCompositeAndAddToEvaluationResult(int time, IForcedMovementEffect effect, ILocomotionSystem locomotionSystem, ActivityParameters innerActivityParamters)
        {
            // Applies the effect's SquashEffect to the given activity parameters.
            effect.SquashEffect.ApplyTo(innerActivityParamters);
        }

        public static bool operator ==(ForcedMovementSquashAgent left, ForcedMovementSquashAgent right)
        {
            // The static object.Equals returns true for two nulls and false for one null, and
            // otherwise calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(ForcedMovementSquashAgent left, ForcedMovementSquashAgent right)
        {
            return !Equals(left, right);
        }

        public override string ToString()
        {
            return string.Format("Squash: AgentId: {0}", this.AgentId);
        }
    }
}
