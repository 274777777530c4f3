/*
 * Generic check that the verified value equals Expected.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    public class EqualsVerification<T> : IVerification<T>
    {
        [UsedImplicitly]
        public EqualsVerification() {}

        public EqualsVerification(T expected)
        {
            Expected = expected;
        }

        public T Expected { get; set; }

        public bool Verify(T value, VerificationContext context)
        {
            // The default comparer uses IEquatable<T> when T implements it and Equals otherwise.
            // It treats two nulls as equal, so an unset reference-type Expected matches null.
            return EqualityComparer<T>.Default.Equals(value, Expected);
        }
    }
}
