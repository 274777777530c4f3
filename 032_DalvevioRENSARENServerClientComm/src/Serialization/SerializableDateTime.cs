/*
 * Serializable DateTime holder that stores only Ticks and defines value equality on that number.
 */
using System.Xml.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Serialization
{
    public class SerializableDateTime
    {
        public long Ticks { get; set; }

        protected bool Equals(SerializableDateTime other)
        {
            return Ticks == other.Ticks;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The runtime types must match exactly, so a subclass instance never equals a base
            // instance with the same Ticks.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((SerializableDateTime)obj);
        }

        public override int GetHashCode()
        {
            // The hash uses Ticks alone, matching Equals, so equal instances share a hash code.
            return Ticks.GetHashCode();
        }
    }
}
