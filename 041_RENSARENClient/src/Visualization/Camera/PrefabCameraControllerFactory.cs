/*
 * Builds a Unity camera controller on top of the camera component found through the component
 * manager. It composes separate move, rotation and zoom modules into a transformation stack.
 * Deceleration values and zoom limits come from the base configuration, and the move module uses a
 * continuous evaluator over the given camera plane. Each Create call builds and registers a new
 * controller.
 */
using System;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using UnityEngine;
using RENSAREN.UnityCommons.Visualization.Camera.Unity;

namespace RENSAREN.Client.Visualization.Camera
{
    public class PrefabCameraControllerFactory : IUnityCameraControllerFactory
    {
        private readonly BaseConfiguration mConfiguration;
        private readonly IComponentManager mComponentManager;
        private readonly ICameraPlane mPlane;

        public PrefabCameraControllerFactory(BaseConfiguration configuration, IComponentManager componentManager, ICameraPlane plane)
        {
            mConfiguration = configuration;
            mComponentManager = componentManager;
            mPlane = plane;
        }

        #region IsCameraControllerFactory implementation
        public IUnityCameraController Create()
        {
            UnityCameraComponent cameraComponent = mComponentManager.FindComponent<UnityCameraComponent>();
            // Fails fast if no camera component is registered, since the move and rotation modules
            // start from its focus position and rotation.
            if (cameraComponent == null) throw new InvalidOperationException("Could not locate UnityCameraComponent");

            // The zoom range endpoints are assembled from separate X, Y and Z configuration
            // values.
            Vector3 cameraMinZoomPosition = new Vector3(
                mConfiguration.CameraMinZoomPositionX, 
                mConfiguration.CameraMinZoomPositionY,
                mConfiguration.CameraMinZoomPositionZ);

            Vector3 cameraMaxZoomPosition = new Vector3( 
                mConfiguration.CameraMaxZoomPositionX, 
                mConfiguration.CameraMaxZoomPositionY,
                mConfiguration.CameraMaxZoomPositionZ);

            ICameraPlaneEvaluator evaluator = new ContinuousCameraPlaneEvaluator(mPlane);

            IUnityCameraMoveModule moveModule = new UnityCameraMoveModule(evaluator, mConfiguration.MovementSpeedDeceleration, cameraComponent.FocusPosition);
            IUnityCameraRotationModule rotationModule = new UnityCameraRotationModule(mConfiguration.RotationSpeedDeceleration, cameraComponent.Rotation);
            IUnityCameraZoomModule zoomModule = new UnityCameraZoomModule(mConfiguration.ZoomSpeedDeceleration, cameraMinZoomPosition, cameraMaxZoomPosition, 1);
            IUnityCameraTransformationStack transformationStack = new UnityCameraTransformationStack(moveModule, rotationModule, zoomModule);

            UnityCameraController controller = new UnityCameraController(moveModule, rotationModule, zoomModule, transformationStack);
            // The controller is attached to the component already found, not to a new one.
            mComponentManager.RegisterToExistingComponent(cameraComponent, controller);

            // ~(1 << layer) sets every bit except the NGUI layer's. For example, with NGUI on
            // layer 8 it clears only bit 8 (value 256). If no such layer exists, NameToLayer gives
            // -1 and the shift count wraps to 31, so bit 31 is cleared instead.
            controller.AddToCullingMask(~(1 << LayerMask.NameToLayer("NGUI")));
           
            return controller;
        }
        #endregion
    }
}
