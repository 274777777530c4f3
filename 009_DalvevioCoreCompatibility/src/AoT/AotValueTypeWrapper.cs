using System;

namespace Dalvevio.Core.Compatibility.AoT
{
    /// <summary>
    /// Wraps a value type in a class so it can key a Dictionary on ahead-of-time compiled platforms,
    /// where dictionaries keyed by a value type need code generated at run time. Two wrappers are
    /// equal when their values are equal; a value converts to its wrapper implicitly, so
    /// dictionary[id] works with the plain value.
    /// </summary>
    [Serializable]
    public sealed class AotValueTypeWrapper<T> where T : struct
    {
        private readonly T mValue;

        public AotValueTypeWrapper(T value)
        {
            mValue = value;
        }

        public T Value
        {
            get { return mValue; }
        }

        public static implicit operator AotValueTypeWrapper<T>(T value)
        {
            return new AotValueTypeWrapper<T>(value);
        }

        public static implicit operator T(AotValueTypeWrapper<T> wrapper)
        {
            return wrapper.mValue;
        }

        public override bool Equals(object obj)
        {
            var other = obj as AotValueTypeWrapper<T>;
            return other != null && mValue.Equals(other.mValue);
        }

        public override int GetHashCode()
        {
            return mValue.GetHashCode();
        }

        /// <summary>
        /// The value's own text, so a serialized dictionary shows the plain key.
        /// </summary>
        public override string ToString()
        {
            return mValue.ToString();
        }
    }
}
