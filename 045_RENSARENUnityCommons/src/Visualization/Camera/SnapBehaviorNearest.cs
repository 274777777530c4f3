namespace RENSAREN.UnityCommons.Visualization.Camera
{
    using UnityEngine;

    /// <summary>
    /// Behavior that rotates to the nearest direction for a snap
    /// </summary>
    public class SnapBehaviorNearest : ASnapBehavior
    {
        private static ASnapBehavior sInstance;

        /// <summary>
        /// Create new instance
        /// </summary>
        protected SnapBehaviorNearest()
        {
        }

        /// <summary>
        /// Provides a static instance of this behavior type
        /// </summary>
        public static ASnapBehavior Instance
        {
            get
            {
                // Created once on first access and then reused for every caller.
                return sInstance ?? (sInstance = new SnapBehaviorNearest());
            }
        }

        /// <see cref="ASnapBehavior.CalulateRawDeltaAngle"/>
        protected override float CalulateRawDeltaAngle(float current, float reference)
        {
            // Returns only the magnitude, never negative; direction choice and wrapping past a
            // full turn are left to the base class.
            return Mathf.Abs(reference - current);
        }
    }
}
