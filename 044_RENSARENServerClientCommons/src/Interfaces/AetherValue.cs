/*
 * Holds an immutable pair of maximum and current Aether, where the current amount is always
 * clamped into the range 0 to maximum when constructed. The arithmetic operators never modify an
 * instance: they build a new value with the same maximum, so the clamping applies again. Equality
 * and hashing compare both fields.
 */
using System;

namespace RENSAREN.ServerClientCommons.Interfaces
{
    /// <summary>
    /// A value class keeping track of the available and the maximum possible amount of Aether
    /// </summary>
    public class AetherValue
    {
        private readonly int mMaxAether;
        private readonly int mCurrentAether;

        /// <summary>
        /// Overflowing results are capped: maximum 10, current 8, plus 5 gives 10.
        /// </summary>
        public static AetherValue operator +(AetherValue augend, int addend)
        {
            return new AetherValue(augend.MaxAether, augend.CurrentAether + addend);
        }
        public static AetherValue operator -(AetherValue minuend, int subtrahend)
        {
            return new AetherValue(minuend.MaxAether, minuend.CurrentAether - subtrahend);
        }
        /// <summary>
        /// Returns a plain clamped int, not a new value. With maximum 10, 7 minus 3 gives 4, while
        /// 3 minus 7 gives 0. It throws ArgumentException when the maximums differ.
        /// </summary>
        public static int operator -(AetherValue minuend, AetherValue subtrahend)
        {
            if (minuend.MaxAether != subtrahend.MaxAether) throw new ArgumentException(string.Format("{0} cannot be subtracted from {1}, because MaxRage is different.", subtrahend, minuend));

            return SanitizeCurrentAetherValue(minuend.CurrentAether - subtrahend.CurrentAether, minuend.MaxAether);
        }

        public AetherValue(int maxAether, int currentAether)
        {
            mMaxAether = maxAether;
            mCurrentAether = SanitizeCurrentAetherValue(currentAether, maxAether);
        }

        private static int SanitizeCurrentAetherValue(int currentAether, int maxAether)
        {
            // The lower bound of 0 is applied last, so it wins over a negative maximum. For
            // example, (15, 10) gives 10 and (10, -3) gives 0.
            return Math.Max(Math.Min(currentAether, maxAether), 0);
        }

        /// <summary>
        /// Leaves both fields at 0, so IsSet reports false.
        /// </summary>
        public AetherValue()
        {}

        public int MaxAether
        {
            get { return mMaxAether; }
        }
        public int CurrentAether
        {
            get { return mCurrentAether; }
        }

        public bool IsSet
        {
            get { return mMaxAether > 0; }
        }

        public override string ToString()
        {
            return string.Format("[RageValue ({0}/{1})]", mCurrentAether, mMaxAether);
        }

        public bool Equals(AetherValue other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.mMaxAether == mMaxAether && other.mCurrentAether == mCurrentAether;
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match, so an instance of a derived type never equals a base instance.
            if (obj.GetType() != typeof (AetherValue)) return false;
            return Equals((AetherValue) obj);
        }
        public override int GetHashCode()
        {
            return (mMaxAether * 397) ^ mCurrentAether;
        }
        public static bool operator ==(AetherValue left, AetherValue right)
        {
            // The static object.Equals deals with nulls on either side before it reaches the
            // overridden Equals.
            return Equals(left, right);
        }
        public static bool operator !=(AetherValue left, AetherValue right)
        {
            return !Equals(left, right);
        }
    }
}
