/*
 * Subclasses supply the raw angle difference; CalculateDeltaAngle adds a full turn to small or
 * negative results.
 */
namespace RENSAREN.UnityCommons.Visualization.Camera {
    using System;

    public abstract class ASnapBehavior {
        private const float SNAP_TRESHOLD = 0.1f;
        
        public float CalculateDeltaAngle(float current, float reference) {
            var deltaAngle = this.CalulateRawDeltaAngle(current, reference);

            // Any raw delta at or below 0.1, negatives included, gets 2π added, so -0.5 becomes
            // about 5.78 and 0 becomes a full turn.
            if (deltaAngle <= SNAP_TRESHOLD) {
                deltaAngle += (float)Math.PI * 2.0f;
            }
            return deltaAngle;
        }

        protected abstract float CalulateRawDeltaAngle(float current, float reference);
    }
}
