using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;

namespace RENSAREN.UnityCommons.Input.Gesture
{
    /// <summary>
    /// Creates TouchMetrics.
    /// </summary>
    public class TouchMetricsFactory : ITouchMetricsFactory
    {
        #region ITouchMetricsFactory Members
        /// <summary>
        /// Creates a TouchMetrics.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public IModifyableTouchMetrics Create(Vector2D position, int id)
        {
            // Each call returns a new TouchMetrics for the given id; callers keep ids unique
            // themselves.
            return new TouchMetrics(position, id);
        }
        #endregion
    }
}
