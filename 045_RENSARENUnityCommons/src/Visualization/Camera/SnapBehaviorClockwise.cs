namespace RENSAREN.UnityCommons.Visualization.Camera
{
    /// <summary>
    /// Behavior that provides a clockwise snap
    /// </summary>
    public class SnapBehaviorClockwise : ASnapBehavior
    {
        private static ASnapBehavior sInstance;

        /// <summary>
        /// Create new instance
        /// </summary>
        protected SnapBehaviorClockwise()
        {
        }

        /// <summary>
        /// Provides a static instance of this behavior type
        /// </summary>
        public static ASnapBehavior Instance
        {
            get
            {
                // Lazily created and never reset; the null check is not synchronized, so
                // concurrent first access could build two instances.
                return sInstance ?? (sInstance = new SnapBehaviorClockwise());
            }
        }

        /// <see cref="ASnapBehavior.CalulateRawDeltaAngle"/>
        protected override float CalulateRawDeltaAngle(float current, float reference)
        {
            // Positive when the current angle is past the reference, so the raw delta follows the
            // clockwise sign convention of this behavior.
            return current - reference;
        }
    }
}
