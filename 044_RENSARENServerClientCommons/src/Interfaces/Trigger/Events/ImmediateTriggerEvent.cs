/*
 * Represents a trigger that fires immediately, as one shared object created through a private
 * constructor. Any two non-null values of this exact type are equal and share hash code 0.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Trigger.Events
{
    public class ImmediateTriggerEvent : ITriggerEvent
    {
        /// <summary>
        /// The field is declared as ITriggerEvent. A == between it and another ITriggerEvent
        /// therefore compares references and does not use the operators below, while Equals(object)
        /// still goes through the override.
        /// </summary>
        public static readonly ITriggerEvent Instance = new ImmediateTriggerEvent();

        private ImmediateTriggerEvent()
        { }

        public static bool Equals(ImmediateTriggerEvent other)
        {
            return !ReferenceEquals(null, other);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (ImmediateTriggerEvent)) return false;
            return Equals((ImmediateTriggerEvent)obj);
        }

        public override int GetHashCode()
        {
            return 0;
        }
        
        public static bool operator ==(ImmediateTriggerEvent left, ImmediateTriggerEvent right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ImmediateTriggerEvent left, ImmediateTriggerEvent right)
        {
            return !Equals(left, right);
        }
    }
}
