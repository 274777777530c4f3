namespace RENSAREN.UnityCommons.Visualization.Camera
{
    /// <summary>
    /// Behavior that provides a counter clockwise snap
    /// </summary>
    public class SnapBehaviorCounterClockwise : ASnapBehavior
    {
        private static ASnapBehavior sInstance;

        /// <summary>
        /// Create new instance
        /// </summary>
        protected SnapBehaviorCounterClockwise()
        {
        }

        /// <summary>
        /// Provides a static instance of this behavior type
        /// </summary>
        public static ASnapBehavior Instance
        {
            get
            {
                // One shared instance per type, created on first access; the class is stateless,
                // so sharing it carries no risk.
                return sInstance ?? (sInstance = new SnapBehaviorCounterClockwise());
            }
        }

        /// <see cref="ASnapBehavior.CalulateRawDeltaAngle"/>
        protected override float CalulateRawDeltaAngle(float current, float reference)
        {
            // The sign is reversed from the clockwise behavior, so the same pair of angles gives
            // the opposite raw delta.
            return reference - current;
        }
    }
}
