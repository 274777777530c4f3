/*
 * Marks the end of a turn with a single shared Instance; the private constructor keeps callers
 * from creating others. Equality accepts any non-null object whose exact type is this class, and
 * every instance hashes to 0.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Trigger.Events
{
    public class EndTurnTriggerEvent : ITriggerEvent
    {
        public static readonly EndTurnTriggerEvent Instance = new EndTurnTriggerEvent();

        private EndTurnTriggerEvent()
        { }

        public static bool Equals(EndTurnTriggerEvent other)
        {
            return !ReferenceEquals(null, other);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (EndTurnTriggerEvent)) return false;
            return Equals((EndTurnTriggerEvent)obj);
        }

        public override int GetHashCode()
        {
            // A constant hash stays consistent with Equals, which treats every instance as equal.
            return 0;
        }

        /// <summary>
        /// This resolves to object.Equals(object, object), so null == null is true, Instance ==
        /// null is false and Instance == Instance is true.
        /// </summary>
        public static bool operator ==(EndTurnTriggerEvent left, EndTurnTriggerEvent right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(EndTurnTriggerEvent left, EndTurnTriggerEvent right)
        {
            return !Equals(left, right);
        }
    }
}
