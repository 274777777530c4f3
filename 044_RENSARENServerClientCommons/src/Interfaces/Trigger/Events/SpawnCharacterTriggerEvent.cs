/*
 * Models the spawning of a character for one agent as a trigger event. The agent id, set once
 * through the constructor and then read-only from outside, decides both equality and the hash
 * code.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Trigger.Events
{
    public class SpawnCharacterTriggerEvent : ITriggerEvent
    {
        private int mAgentId;

        public int AgentId
        {
            get => mAgentId;
            private set => mAgentId = value;
        }

        public SpawnCharacterTriggerEvent(int agentId)
        {
            AgentId = agentId;
        }

        public bool Equals(SpawnCharacterTriggerEvent other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.AgentId == AgentId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check comes first with &&, so the cast runs only after it is known to
            // succeed, and subclass instances never match.
            return obj.GetType() == typeof(SpawnCharacterTriggerEvent) && Equals((SpawnCharacterTriggerEvent)obj);
        }

        public override int GetHashCode()
        {
            // Using the id directly as the hash keeps equal events in the same bucket. Ids 4 and 4
            // hash to 4, and distinct ids never collide.
            return AgentId;
        }

        /// <summary>
        /// This calls object.Equals(object, object), which returns true for two nulls and false
        /// when only one side is null, before it reaches the override.
        /// </summary>
        public static bool operator ==(SpawnCharacterTriggerEvent left, SpawnCharacterTriggerEvent right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(SpawnCharacterTriggerEvent left, SpawnCharacterTriggerEvent right)
        {
            return !Equals(left, right);
        }
    }
}
