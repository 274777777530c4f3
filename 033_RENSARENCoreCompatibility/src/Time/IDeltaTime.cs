/*
 * Carries a frame's fixed and scaled delta times and supports equality comparison.
 */
namespace RENSAREN.Core.Compatibility.Time
{
    using System;

    public interface IDeltaTime : IEquatable<IDeltaTime>
    {
        float FixedDeltaTime { get; }
        float ScaledDeltaTime { get; }
    }
}
