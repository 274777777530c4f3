using RENSAREN.Core.Compability.Interfaces.Time;

namespace RENSAREN.Core.Compability.Time {
    /// <summary>
    /// The scaled and the fixed time step of one frame, as the update dispatcher hands them on.
    /// Two instances are equal when both steps are exactly equal.
    /// </summary>
    public class DeltaTime : IDeltaTime {
        public DeltaTime(float scaledDeltaTime, float fixedDeltaTime) {
            ScaledDeltaTime = scaledDeltaTime;
            FixedDeltaTime = fixedDeltaTime;
        }

        public float FixedDeltaTime { get; private set; }

        public float ScaledDeltaTime { get; private set; }

        public bool Equals(IDeltaTime other) {
            return other != null && other.FixedDeltaTime.Equals(FixedDeltaTime) && other.ScaledDeltaTime.Equals(ScaledDeltaTime);
        }
    }
}
