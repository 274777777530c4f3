/*
 * Holds two damage counts and compares them by value. Two instances are equal when both counts
 * match. The hash code and the == and != operators follow the same rule.
 */
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback
{
    public class DamageStatistics: IEquatable<DamageStatistics>
    {
        public int DamageThroughAgentDeath { get; set; }
        public int DirectDamage { get; set; }

        #region Equality members

        public bool Equals(DamageStatistics other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return other.DamageThroughAgentDeath == this.DamageThroughAgentDeath && other.DirectDamage == this.DirectDamage;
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
            // The exact type must match, so an instance of a derived type never equals a plain
            // DamageStatistics here.
            if (obj.GetType() != typeof (DamageStatistics))
            {
                return false;
            }
            return this.Equals((DamageStatistics) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply wrap on overflow instead of throwing. Example: death
                // damage 1 and direct damage 2 give 397 ^ 2 = 399. The result changes whenever
                // either settable property changes.
                return (this.DamageThroughAgentDeath * 397) ^ this.DirectDamage;
            }
        }

        public static bool operator ==(DamageStatistics left, DamageStatistics right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is. Otherwise it calls the overridden Equals above.
            return Equals(left, right);
        }

        public static bool operator !=(DamageStatistics left, DamageStatistics right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
