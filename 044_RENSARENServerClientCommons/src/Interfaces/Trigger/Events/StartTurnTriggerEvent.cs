/*
 * Signals that a turn begins for one agent, identified by an id that can be set only in the
 * constructor. Events for the same agent compare equal and hash alike, so a collection can match
 * any new instance for that agent.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Trigger.Events
{
    public class StartTurnTriggerEvent : ITriggerEvent
    {
        private int mAgentId;

        public int AgentId
        {
            get => mAgentId;
            private set => mAgentId = value;
        }

        public StartTurnTriggerEvent(int agentId)
        {
            AgentId = agentId;
        }

        public bool Equals(StartTurnTriggerEvent other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.AgentId == AgentId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type before casting, so a derived event with the
            // same id is not equal.
            return obj.GetType() == typeof(StartTurnTriggerEvent) && Equals((StartTurnTriggerEvent)obj);
        }

        public override int GetHashCode()
        {
            // Returns the id unchanged, so equal ids always give equal hashes, as Equals requires.
            return AgentId;
        }

        public static bool operator ==(StartTurnTriggerEvent left, StartTurnTriggerEvent right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Negates object.Equals, so != between a null and a non-null event is true.
        /// </summary>
        public static bool operator !=(StartTurnTriggerEvent left, StartTurnTriggerEvent right)
        {
            return !Equals(left, right);
        }
    }
}
