/*
 * Holds a pair of frame time deltas, scaled and fixed, and compares instances by both values. The
 * factory methods fill one value and set the other to -1. Set overwrites both in place, so one
 * instance can be reused.
 */
namespace RENSAREN.Core.Compatibility.Time
{
    using System;

    public class DeltaTime : IDeltaTime, IEquatable<IDeltaTime>
    {
        public DeltaTime(float scaledDeltaTime, float fixedDeltaTime)
        {
            ScaledDeltaTime = scaledDeltaTime;
            FixedDeltaTime = fixedDeltaTime;
        }

        public float FixedDeltaTime { get; private set; }

        public float ScaledDeltaTime { get; private set; }

        public bool Equals(IDeltaTime other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares both values with float.Equals, which treats two NaNs as equal; any
            // IDeltaTime implementation can match here.
            return other.FixedDeltaTime.Equals(FixedDeltaTime) && other.ScaledDeltaTime.Equals(ScaledDeltaTime);
        }

        public static DeltaTime FromScaledTime(float delta)
        {
            // For example, FromScaledTime(0.02f) gives ScaledDeltaTime 0.02 and FixedDeltaTime -1.
            return new DeltaTime(delta, -1);
        }

        public static DeltaTime FromFixedTime(float delta)
        {
            return new DeltaTime(-1, delta);
        }

        // -------------------------------------------------------------------------------------------------------------
        // IEquatable implementation
        // -------------------------------------------------------------------------------------------------------------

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
            // Only an exact DeltaTime passes here, so another IDeltaTime with the same values is
            // equal through Equals(IDeltaTime) but not through this overload.
            if (obj.GetType() != typeof (DeltaTime))
            {
                return false;
            }
            return Equals((DeltaTime) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 weights the fixed delta, so the two values don't add to the
                // hash symmetrically.
                return (FixedDeltaTime.GetHashCode()*397) ^ ScaledDeltaTime.GetHashCode();
            }
        }

        public static bool operator ==(DeltaTime left, DeltaTime right)
        {
            // The static object.Equals handles null on either side and otherwise calls the object
            // overload, so two nulls compare equal.
            return Equals(left, right);
        }

        public static bool operator !=(DeltaTime left, DeltaTime right)
        {
            return !Equals(left, right);
        }

        public void Set(float deltaTime, float fixedDeltaTime)
        {
            ScaledDeltaTime = deltaTime;
            FixedDeltaTime = fixedDeltaTime;
        }
    }
}
