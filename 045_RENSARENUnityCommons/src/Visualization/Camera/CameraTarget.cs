namespace RENSAREN.UnityCommons.Visualization.Camera
{
    using RENSAREN.Core.Compability.Interfaces.Math;
    using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;

    using UnityEngine;

    /// <summary>
    /// A simple impl for a gameobject as camera target
    /// </summary>
    public class CameraTarget : ICameraTarget
    {
        private readonly GameObject mTarget;

        /// <summary>
        /// Create new instance with the given gameobject as target
        /// </summary>
        /// <param name="target">The target gameobject</param>
        public CameraTarget(GameObject target)
        {
            this.mTarget = target;
        }

        /// <see cref="ICameraTarget.Position"/>
        public Vector2D Position
        {
            get
            {
                // Drops the height: world x becomes the first component and world z the second, so
                // targets are tracked on the ground plane. The position is read on every access,
                // never cached.
                return new Vector2D(this.mTarget.transform.position.x, this.mTarget.transform.position.z);
            }
        }
    }
}
