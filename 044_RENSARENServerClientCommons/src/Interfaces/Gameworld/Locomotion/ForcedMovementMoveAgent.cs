/*
 * A forced movement that relocates an agent to a new grid position. Equality and hashing combine
 * the agent id with the target position. While the simulation runs, UpdateEnvironment records a
 * collision for the collider and moves the agent. The later apply step asks the locomotion system
 * to perform the move and writes its feedback into the activity parameters' feedback builder.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    using RENSAREN.Core.Compability.Interfaces.Math;
    using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

    public class ForcedMovementMoveAgent : IForcedMovement
    {
        /// <summary>
        /// The target grid position, used by equality, hashing, ToString and MoveAgentTo.
        /// </summary>
        private readonly IntVector2D mNewPosition;

        public ForcedMovementMoveAgent(int agentId, IntVector2D newPosition)
        {
            this.AgentId = agentId;
            mNewPosition = newPosition;
        }

        public int AgentId { get; private set; }

        public override string ToString()
        {
            return string.Format("Movement: AgentId: {0}, NewPosition: {1}", this.AgentId, mNewPosition);
        }

        public bool Equals(ForcedMovementMoveAgent other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Both the id and the target position must match. The positions are compared through
            // object.Equals.
            return other.AgentId == this.AgentId && Equals(other.mNewPosition, mNewPosition);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (ForcedMovementMoveAgent)) return false;
            return this.Equals((ForcedMovementMoveAgent)obj);
        }

        public override int GetHashCode()
        {
            // The id is multiplied by 397 before the XOR so that it lands in different bits than
            // the position hash. For example, AgentId 3 gives 1191, which is then XORed with the
            // position's hash.
            return (this.AgentId * 397) ^ mNewPosition.GetHashCode();
        }
        
        public IForcedMovement UpdateEnvironment(IForcedMovementSimulationEnvironment simulationEnvironment, ISimulationParticipant agent, ISimulationParticipant collider,
            IForcedMovementResultBuilder resultBuilder)
        {
            // A collision is registered for the collider before the agent itself is moved, and the
            // move entry is then returned from the result builder.
            simulationEnvironment.AddAgentCollision(collider, resultBuilder);
            simulationEnvironment.MoveAgent(agent);
            return resultBuilder.AddMoveAgent(agent);
        }

        public void ApplyToCompositeAndAddToEvaluationResult(int time, IForcedMovementEffect effect, ILocomotionSystem locomotionSystem, ActivityParameters innerActivityParamters)
        {
            // The consumed trigger feedback is merged into the timeslice first. The move feedback
            // is then keyed by this AgentId and built from the agent id and target position
            // reported by the locomotion system, not from mNewPosition, together with the effect's
            // ForcedMovementHint.
            var locomotionSystemFeedback = locomotionSystem.MoveAgentTo(this.AgentId, mNewPosition);
            innerActivityParamters.EffectFeedbackBuilder.MergeTimeslice(locomotionSystemFeedback.ConsumedTriggerFeedback);
            innerActivityParamters.EffectFeedbackBuilder.AddLogicEffectFeedback(
                this.AgentId, 
                new AgentMoveEffectFeedback(
                    locomotionSystemFeedback.AgentId, 
                    locomotionSystemFeedback.TargetPosition, 
                    effect.ForcedMovementHint));
        }

        public static bool operator ==(ForcedMovementMoveAgent left, ForcedMovementMoveAgent right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ForcedMovementMoveAgent left, ForcedMovementMoveAgent right)
        {
            return !Equals(left, right);
        }
    }
}
