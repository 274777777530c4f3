/*
 * Builds and drives the game camera from mouse, keyboard and touch input. Start builds one
 * UnityCameraController from move, rotation and zoom modules and links it both ways with the
 * UnityCameraComponent on the same GameObject. It then wraps that controller in a CameraController
 * together with an input module and, off mobile, a border scrolling module. Input flows from three
 * device controllers through one InputController into GameCameraInputMapping, which the drag
 * controller and the movement, rotation, zoom and snapping input modules subscribe to. Each frame,
 * Update dispatches input and then advances the camera, and OnDestroy disposes the input
 * controller.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Gesture;
using RENSAREN.UnityCommons.Input.Keyboard;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using RENSAREN.UnityCommons.Input.Utility;
using RENSAREN.UnityCommons.Visualization.Camera;
using RENSAREN.UnityCommons.Visualization.Camera.Unity;
using RENSAREN.UnityCommons.Visualization.Utilities;
using System;
using RENSAREN.Client;

namespace RENSAREN.Content.CameraScripts
{
    public class GameCamera : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// These deceleration factors are read only in CameraLogic, where each goes to the matching
        /// move, rotation or zoom module.
        /// </summary>
        public float MovementSpeedDeceleration = 0.8f;
        public float RotationSpeedDeceleration = 0.65f;
        public float ZoomSpeedDeceleration = 0.35f;

        /// <summary>
        /// The zoom module receives these two end points as its minimum and maximum positions.
        /// </summary>
        public UnityEngine.Vector3 MinimumZoomPosition = new UnityEngine.Vector3(0.0f, 3.0f, -5.0f);
        public UnityEngine.Vector3 MaximumZoomPosition = new UnityEngine.Vector3(0.0f, 16.0f, -13.0f);

        public float KeyboardSensitivity = 1.0f;
        public float ZoomSensitivity = 0.55f;
        public float BorderScrollingSensitivity = 1.0f;

        public float BorderScrollingBorderSize = 10.0f;
        public float BorderScrollingDelay = 0.5f;

        /// <summary>
        /// The tap, angular-limit and snapping values are read only in GestureInput.
        /// </summary>
        public float TapTimeout = 0.35f;
        public float TapMaxInch = 1.0f;
        public float ZoomAngularLimit = 30.0f;
        public float RotationAngularLimit = 30.0f;

        public float SnappingSpeedThreshhold = 50.0f;
        public float SnapThreshholdTimeout = 0.1f;
        public float SnapAngularForce = 45.5f;

        /// <summary>
        /// Start sets both fields, and Update and OnDestroy use them.
        /// </summary>
        private CameraController mCamera;
        private InputController mInputController;

        private void Start()
        {
            // Each of the three device properties builds a new controller on every read, so they
            // are read only here.
            mInputController = new InputController(MouseInput, KeyboardInput, GestureInput);

            var inputMapping = new GameCameraInputMapping(mInputController);
            // CameraLogic builds a fresh controller on every read, so it is read once and that one
            // instance is shared by the component, the input module and the CameraController.
            var cameraControllerLogic = CameraLogic;
            var component = gameObject.GetComponent<UnityCameraComponent>();
            // The component and the controller must reference each other. If the GameObject has no
            // UnityCameraComponent, GetComponent returns null and this assignment throws.
            component.Controller = cameraControllerLogic;
            cameraControllerLogic.Component = component;

            var inputModule = CreateInputModule(cameraControllerLogic, inputMapping);

            ICameraControllerModule[] modules;
            // Only non-mobile platforms get the border scrolling module; mobile platforms get the
            // input module alone.
            if (ClientRuntimePlatform.Instance.IsMobile == false)
            {
                modules = new ICameraControllerModule[] { inputModule, new BorderScrollingModule(cameraControllerLogic, new RENSAREN.UnityCommons.Visualization.Camera.Unity.FullScreenWindowUtility(),
                    BorderScrollingSensitivity, BorderScrollingBorderSize, BorderScrollingDelay) };
            }
            else
            {
                modules = new ICameraControllerModule[] { inputModule };
            }

            mCamera = new CameraController(cameraControllerLogic, modules);
        }

        private CameraInputModule CreateInputModule(UnityCameraController camLogic, GameCameraInputMapping inputMapping)
        {
            // The drag controller projects input through camLogic's camera plane. It is registered
            // on the mapping before the movement module receives it.
            var dragController = new DragController(new DefaultCameraPlaneProjection(camLogic));
            dragController.RegisterCameraDrag(inputMapping);

            var cameraMoveModule = new CameraMovementInputModule(camLogic, inputMapping, dragController, KeyboardSensitivity, new NullBinding());
            var cameraRotateModule = new CameraRotationInputModule(camLogic, inputMapping);
            // Four snap targets lie a quarter turn apart. The targets at 0 and 180 degrees carry
            // preferred player indices 0 and 1, and the other two carry -1.
            var cameraSnappingModule = new CameraSnappingInputModule(camLogic, inputMapping, new CameraSnapAngle[]
                {
                    new CameraSnapAngle(){ Angle = 0.0f,   PreferredPlayerIndex = 0},
                    new CameraSnapAngle(){ Angle = 90.0f,  PreferredPlayerIndex = -1},
                    new CameraSnapAngle(){ Angle = 180.0f, PreferredPlayerIndex = 1},
                    new CameraSnapAngle(){ Angle = 270.0f, PreferredPlayerIndex = -1}
                });
            var cameraZoomModule = new CameraZoomInputModule(camLogic, inputMapping, ZoomSensitivity);
            return new CameraInputModule(3, cameraMoveModule, cameraRotateModule, cameraZoomModule, cameraSnappingModule);
        }

        private UnityCameraController CameraLogic
        {
            get
            {
                // The move module gets a plane evaluator over a generated ground mesh named
                // "Camera Plane". The focus position and rotation come from the
                // UnityCameraComponent, which must already be on this GameObject.
                var cameraGround = new CameraGroundMesh(new RENSAREN.UnityCommons.Visualization.Utilities.GroundMeshUtility(100.0f, "Camera Plane"), 0.001f);
                var planeEvaluator = new ContinuousCameraPlaneEvaluator(cameraGround);
                var moveModule = new UnityCameraMoveModule(planeEvaluator, MovementSpeedDeceleration, gameObject.GetComponent<UnityCameraComponent>().FocusPosition);
                var rotationModule = new UnityCameraRotationModule(RotationSpeedDeceleration, gameObject.GetComponent<UnityCameraComponent>().Rotation);
                var zoomModule = new UnityCameraZoomModule(ZoomSpeedDeceleration, MinimumZoomPosition, MaximumZoomPosition, 1.0f);
                // The transformation stack receives the same three module instances that the
                // controller gets, so both act on one set of modules.
                var stackLogic = new UnityCameraTransformationStack(moveModule, rotationModule, zoomModule);
                return new UnityCameraController(moveModule, rotationModule, zoomModule, stackLogic);
            }
        }

        private KeyboardInputController KeyboardInput
        {
            get
            {
                // The keyboard controller is returned already enabled and gets its own
                // InputUtility.
                return new KeyboardInputController(new RENSAREN.UnityCommons.Input.Utility.InputUtility(), new KeyObserverFactory()) { Enabled = true };
            }
        }
        private MouseInputController MouseInput
        {
            get
            {
                // Mouse buttons 0, 1 and 2 each get their own button controller, and the mouse
                // controller is returned enabled.
                return new MouseInputController(new RENSAREN.UnityCommons.Input.Utility.InputUtility(),
                    new MouseButtonController(0), new MouseButtonController(1), new MouseButtonController(2)) { Enabled = true };
            }
        }
        private GestureInputController GestureInput
        {
            get
            {
                var utility = new RENSAREN.UnityCommons.Input.Utility.InputUtility();
                // One touch metrics manager feeds both the one-finger and the two-finger metrics,
                // so every handler below reads the same touches.
                var touchMetricsManager = new TouchMetricsManager(utility, new TouchMetricsFactory());
                var oneFingerGestureMetrics = new OneFingerGestureMetrics(touchMetricsManager);
                // The calculator gets 0.01 inch converted to pixels by the input utility, so its
                // threshold follows screen density.
                var twoFingerGestureMetrics = new TwoFingerGestureMetrics(new GestureMetricsCalculator(utility.ConvertInchToPixels(0.01f)), touchMetricsManager);
                // One balancer, configured with the zoom and rotation angular limits, is shared by
                // the rotation, snapping and zoom handlers.
                var twoFingerGestureBalancer = new TwoFingerGestureBalancer(twoFingerGestureMetrics, ZoomAngularLimit, RotationAngularLimit);

                var panGestureHandler = new PanGestureHandler(oneFingerGestureMetrics);
                var rotationGestureHandler = new RotationGestureHandler(twoFingerGestureBalancer, twoFingerGestureMetrics);
                var snappingGestureHandler = new SnappingGestureHandler(twoFingerGestureBalancer, SnappingSpeedThreshhold, SnapThreshholdTimeout, twoFingerGestureMetrics);
                var zoomGestureHandler = new ZoomGestureHandler(twoFingerGestureBalancer, twoFingerGestureMetrics);
                var oneFingerTapHandler = new OneFingerTapHandler(oneFingerGestureMetrics, TapTimeout, TapMaxInch);

                // The handlers are passed in this order: pan, snapping, rotation, zoom, tap.
                var handlers = new IGestureHandler[] { panGestureHandler, snappingGestureHandler, rotationGestureHandler, zoomGestureHandler, oneFingerTapHandler };
                return new GestureInputController(touchMetricsManager, handlers) { Enabled = true };
            }
        }

        public void Update()
        {
            // Input events are dispatched before the camera advances, and both steps use this
            // frame's deltaTime.
            mInputController.ProcessInputEvents(UnityEngine.Time.deltaTime);
            mCamera.Update(UnityEngine.Time.deltaTime);
        }

        private void OnDestroy()
        {
            mInputController.Dispose();
        }
    }

    /// <summary>
    /// This trigger binding does nothing: DoesAccept returns true for every trigger id and Fire
    /// ignores the id. GameCamera passes it to the movement input module.
    /// </summary>
    class NullBinding : ITriggerableElement
    {
        public void Fire(ulong triggerId)
        {

        }

        public bool DoesAccept(ulong triggerId)
        {
            return true;
        }
    }

    /// <summary>
    /// This focus observer never reports focus: FocusedElement is always false. Handlers added to
    /// OnFocusElement are stored in a private delegate that nothing in this class invokes.
    /// </summary>
    public class FakeObserver : Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.IFocusObserver
    {
        public event EventHandler<FocusEventArgs> OnFocusElement
        {
            add
            {
                this.mOnFocusElementDelegate += value;
            }
            remove
            {
                this.mOnFocusElementDelegate -= value;
            }
        }

        public bool FocusedElement { get { return false; } }

        private EventHandler<FocusEventArgs> mOnFocusElementDelegate;
    }
}
