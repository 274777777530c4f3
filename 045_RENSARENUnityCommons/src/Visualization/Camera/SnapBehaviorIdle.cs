namespace RENSAREN.UnityCommons.Visualization.Camera
{
    using System;

    /// <summary>
    /// Behavior that doesnt provide a snap at all
    /// </summary>
    public class SnapBehaviorIdle : ASnapBehavior
    {
        private static ASnapBehavior sInstance;

        /// <summary>
        /// Create new instance
        /// </summary>
        protected SnapBehaviorIdle()
        {
        }

        /// <summary>
        /// Provides a static instance of this behavior type
        /// </summary>
        public static ASnapBehavior Instance
        {
            get
            {
                // Shared instance, so callers can compare against it to detect the no-snap case
                // before asking for a delta.
                return sInstance ?? (sInstance = new SnapBehaviorIdle());
            }
        }

        /// <see cref="ASnapBehavior.CalulateRawDeltaAngle"/>
        protected override float CalulateRawDeltaAngle(float current, float reference)
        {
            // Any path that reaches the delta calculation with this behavior fails, so callers
            // must check for it before snapping.
            throw new InvalidOperationException("Idle behavior cannot calculate a delta angle");
        }
    }
}
