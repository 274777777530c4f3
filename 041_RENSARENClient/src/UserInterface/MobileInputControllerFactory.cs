/*
 * Builds the touch-oriented input controller. A single InputUtility and TouchMetricsManager feed
 * the one-finger and two-finger gesture metrics, and five gesture handlers consume those metrics.
 * The handlers are wrapped, together with a disabled mouse controller and an enabled keyboard
 * controller, into one InputController. Tap, snap and angle thresholds come from the
 * configuration, and distances given in inches are converted to pixels so they follow screen
 * density.
 */
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Gesture;
using RENSAREN.UnityCommons.Input.Keyboard;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Input.Utility;

namespace RENSAREN.Client.UserInterface {
	public class MobileInputControllerFactory {
		public static RENSAREN.UnityCommons.Interfaces.Input.IInputController CreateInputController(BaseConfiguration configuration) {
			var inputUtility = new InputUtility();

			var touchMetricsManager = new TouchMetricsManager(inputUtility, new TouchMetricsFactory());

			var oneFingerGestureMetrics = new OneFingerGestureMetrics(touchMetricsManager);
			// The gesture calculator gets a distance of 0.01 inch expressed in pixels.
			var twoFingerGestureMetrics = new TwoFingerGestureMetrics(new GestureMetricsCalculator(inputUtility.ConvertInchToPixels(0.01f)), touchMetricsManager);

			// Unity mouse buttons 0, 1 and 2 are left, right and middle; the mouse controller
			// starts disabled.
			var mouseInputController = new MouseInputController(inputUtility, new MouseButtonController(0), new MouseButtonController(1), new MouseButtonController(2)) {Enabled = false};
			var keyboardInputController = new KeyboardInputController(inputUtility, new KeyObserverFactory()) {Enabled = true};

			// The rotation, zoom and snapping handlers all receive this same balancer instance,
			// which weighs two-finger input against the zoom and rotation angle limits.
			var twoFingerGestureBalancer = new TwoFingerGestureBalancer(twoFingerGestureMetrics, configuration.ZoomAngularLimit, configuration.RotationAngularLimit);

			// The tap speed limit is configured in inches per second and passed on in pixels per
			// second.
			var oneFingerTapHandler = new OneFingerTapHandler(oneFingerGestureMetrics, configuration.TapThreshhold, inputUtility.ConvertInchToPixels(configuration.TapMaxInchPerSecond));
			var panGestureHandler = new PanGestureHandler(oneFingerGestureMetrics);
			var rotationGestureHandler = new RotationGestureHandler(twoFingerGestureBalancer, twoFingerGestureMetrics);
			var pinchGestureHandler = new ZoomGestureHandler(twoFingerGestureBalancer, twoFingerGestureMetrics);
			var snappingGestureHandler = new SnappingGestureHandler(twoFingerGestureBalancer, configuration.SnapSpeedThreshhold, configuration.SnapThreshholdTimeout, twoFingerGestureMetrics);

			var gestureHandlers = new RENSAREN.UnityCommons.Interfaces.Input.Gesture.IGestureHandler[]{
				panGestureHandler,
				rotationGestureHandler,
				pinchGestureHandler,
				snappingGestureHandler,
				oneFingerTapHandler
			};

			// The gesture controller receives only the handlers in the array above.
			var gestureInputController = new GestureInputController(touchMetricsManager, gestureHandlers) {Enabled = true};

			return new InputController(mouseInputController, keyboardInputController, gestureInputController);
		}
	}
}
