namespace RENSAREN.UnityCommons.Visualization.Camera
{
    using RENSAREN.Core.Compability.Interfaces.Math;
    using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

    using UnityEngine;

    /// <summary>
    /// Default implementation for projecting a point in screen space to a plane
    /// </summary>
    public class DefaultCameraPlaneProjection : ICameraPlaneProjection
    {
        #region Construction

        /// <summary>
        /// Every projection goes through this controller; the class holds no state of its own
        /// beyond it.
        /// </summary>
        private readonly IUnityCameraController mCameraController;

        /// <summary>
        /// Create new instance with the provided controller
        /// </summary>
        /// <param name="cameraController">The camera controller to be used for calculations</param>
        public DefaultCameraPlaneProjection(IUnityCameraController cameraController)
        {
            mCameraController = cameraController;
        }

        #endregion // Construction

        #region Constants

        /// <summary>
        /// The used plane
        /// </summary>
        public static readonly Plane Plane = new Plane(Vector3.up, Vector3.zero);

        #endregion // Constants

        #region ICameraPlaneProjection

        /// <see cref="ICameraPlaneProjection.ProjectToPlane"/>
        public Vector2D ProjectToPlane(Vector2D screenPoint)
        {
            // The result is two-dimensional, matching the ground coordinates CameraTarget reports.
            return this.mCameraController.ProjectScreenPointOntoCameraPlane(screenPoint, Plane);
        }

        #endregion ICameraPlaneProjection
    }
}
