namespace RENSAREN.Core.Compability.Math
{
    /// <summary>
    /// Tolerances for comparing floats.
    /// </summary>
    public static class FloatingPoint
    {
        /// <summary>
        /// The smallest normal float. float.Epsilon is a denormal, which ARM devices (iOS) flush to
        /// zero, so a comparison against it would never hold there; this value survives.
        /// </summary>
        public const float IosCompatibleEpsilon = 1.17549435E-38f;
    }
}
