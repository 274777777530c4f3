/*
 * Checks that the camera input mapping turns key, button and wheel input into camera events, and
 * that a particle effect moved to a target turns to face its source. Device stands in for the
 * input source: tests put this frame's key and button edges into its sets, and Frame hands them to
 * the controller and then clears them. CameraInput builds the same controller stack with the mouse
 * switched on or off, and GameCameraInputMapping subscribes to that stack. The particle test
 * drives the engine through PlayerLoop and builds its caster and timeline with Fake from
 * MissionFlowTests.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.CameraScripts;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Gesture;
using RENSAREN.UnityCommons.Input.Keyboard;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using UnityEngine;
using Xunit;

namespace RENSAREN.Tests
{
    [Collection("Engine")]
    public class ContentTests2
    {
        /// <summary>The device as the online input reads it: what this frame pressed, released and where the pointer is.</summary>
        private sealed class Device : IInputUtility
        {
            /// <summary>
            /// Edges for the next Frame only: a key or button sits here for one frame, so a press
            /// or release is reported exactly once.
            /// </summary>
            public readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>(), KeysUp = new HashSet<KeyCode>();
            public readonly HashSet<int> ButtonsDown = new HashSet<int>(), ButtonsUp = new HashSet<int>();
            /// <summary>
            /// Unlike the edge sets, the pointer position persists across frames, which lets the
            /// mouse controller compute movement between two frames.
            /// </summary>
            public Vector2D MousePosition { get; set; }
            public float MouseWheelAmount { get; set; }
            /// <summary>
            /// Always empty, so the gesture handlers never see a finger and every event in these
            /// tests comes from the mouse or the keyboard.
            /// </summary>
            public IEnumerable<TouchData> CurrentTouches { get { return new TouchData[0]; } }
            /// <summary>
            /// At 96 pixels per inch, the 0.01 inch handed to GestureMetricsCalculator below
            /// becomes 0.96 pixels.
            /// </summary>
            public float ConvertInchToPixels(float inch) { return inch * 96f; }
            public bool IsMouseButtonPressed(int buttonIndex) { return ButtonsDown.Contains(buttonIndex); }
            public bool IsMouseButtonReleased(int buttonIndex) { return ButtonsUp.Contains(buttonIndex); }
            public bool IsKeyPressed(KeyCode keyCode) { return KeysDown.Contains(keyCode); }
            public bool IsKeyReleased(KeyCode keyCode) { return KeysUp.Contains(keyCode); }

            /// <summary>
            /// Input is processed before the sets are cleared; clearing first would drop every edge
            /// before the controller could read it.
            /// </summary>
            public void Frame(InputController input, float dT)
            {
                input.ProcessInputEvents(dT);
                KeysDown.Clear(); KeysUp.Clear(); ButtonsDown.Clear(); ButtonsUp.Clear(); MouseWheelAmount = 0f;
            }
        }

        /// <summary>The input GameCamera.Start builds: buttons 0-2, keyboard, and the tap, pan and pinch gestures.</summary>
        private static InputController CameraInput(Device device, bool mouseEnabled)
        {
            var touches = new TouchMetricsManager(device, new TouchMetricsFactory());
            var oneFinger = new OneFingerGestureMetrics(touches);
            var twoFingers = new TwoFingerGestureMetrics(new GestureMetricsCalculator(device.ConvertInchToPixels(0.01f)), touches);
            var balancer = new TwoFingerGestureBalancer(twoFingers, 30f, 30f);
            var gestures = new GestureInputController(touches, new IGestureHandler[]
                { new PanGestureHandler(oneFinger), new ZoomGestureHandler(balancer, twoFingers), new OneFingerTapHandler(oneFinger, 0.35f, 96f) }) { Enabled = true };
            // Only the mouse controller follows the flag; the keyboard and gesture controllers are
            // always enabled.
            var mouse = new MouseInputController(device, new MouseButtonController(0), new MouseButtonController(1), new MouseButtonController(2)) { Enabled = mouseEnabled };
            var keyboard = new KeyboardInputController(device, new KeyObserverFactory()) { Enabled = true };
            return new InputController(mouse, keyboard, gestures);
        }

        [Fact]
        public void TheCameraMappingMovesWhileAnArrowIsHeldDragsWithTheRightButtonAndZoomsWithTheWheel()
        {
            var device = new Device();
            var input = CameraInput(device, true);
            var mapping = new GameCameraInputMapping(input);
            var moves = new List<DragEventArgs>();
            var drags = new List<DragEventArgs>();
            var zooms = new List<DragEventArgs>();
            int dragStarts = 0, defaultActions = 0;
            mapping.OnCameraMove += (_, e) => moves.Add(e);
            mapping.OnCameraDrag += (_, e) => drags.Add(e);
            mapping.OnCameraZoom += (_, e) => zooms.Add(e);
            mapping.OnCameraDragStart += (_, e) => dragStarts++;
            mapping.OnDefaultAction += (_, e) => defaultActions++;

            // A held key moves the camera from the frame after the press until the frame of the release.
            device.KeysDown.Add(KeyCode.UpArrow);
            // The press frame itself gives no move, only the frames after it.
            device.Frame(input, 0.1f);
            Assert.Empty(moves);
            device.Frame(input, 0.2f);
            device.KeysUp.Add(KeyCode.UpArrow);
            device.Frame(input, 0.3f);
            device.Frame(input, 0.4f);
            // Moves come from the frame after the press (0.2) and from the release frame (0.3);
            // the 0.4 frame, after the release, adds none.
            Assert.Equal(new[] { 0.2f, 0.3f }, moves.ConvertAll(m => m.DeltaTime));
            // UpArrow is mapped to a move of Vector2D.Up.
            Assert.Equal(Vector2D.Up, moves[0].Delta);

            // The right button drags by the pointer's movement since the last frame.
            device.MousePosition = new Vector2D(10, 5);
            device.ButtonsDown.Add(1);
            // The press frame at (10, 5) starts the drag; the next frame at (13, 9) gives a delta
            // of (13 - 10, 9 - 5) = (3, 4).
            device.Frame(input, 0.1f);
            device.MousePosition = new Vector2D(13, 9);
            device.Frame(input, 0.1f);
            Assert.Equal(1, dragStarts);
            Assert.Equal(new Vector2D(3, 4), drags[drags.Count - 1].Delta);

            // The wheel zooms against its turn; a left release is the default action.
            device.MouseWheelAmount = 0.5f;
            device.ButtonsUp.Add(0);
            device.Frame(input, 0.1f);
            // A wheel turn of 0.5 gives a zoom delta of -0.5 on both axes.
            Assert.Equal(new Vector2D(-0.5f, -0.5f), zooms[0].Delta);
            Assert.Equal(1, defaultActions);
        }

        [Fact]
        public void WithTheMouseSwitchedOffAsOnMobileOnlyTheKeyboardReachesTheCamera()
        {
            var device = new Device();
            var input = CameraInput(device, false);
            var mapping = new GameCameraInputMapping(input);
            int moves = 0, mouseEvents = 0;
            mapping.OnCameraMove += (_, e) => moves++;
            mapping.OnCameraDragStart += (_, e) => mouseEvents++;
            mapping.OnCameraZoom += (_, e) => mouseEvents++;
            mapping.OnDefaultAction += (_, e) => mouseEvents++;

            // The arrow is never released, so its single move comes in the second frame, the one
            // after the press.
            device.KeysDown.Add(KeyCode.LeftArrow);
            // These mouse inputs, and the left release in the second frame, would each raise an
            // event if the mouse controller were enabled.
            device.ButtonsDown.Add(1);
            device.MouseWheelAmount = 1f;
            device.Frame(input, 0.1f);
            device.ButtonsUp.Add(0);
            device.Frame(input, 0.1f);

            Assert.Equal(1, moves);
            Assert.Equal(0, mouseEvents);
        }

        [Fact]
        public void ParticlesEmittedTowardsTheSourceFaceItFromTheTargetPosition()
        {
            PlayerLoop.Reset();
            try
            {
                var source = new GameObject("source");
                source.transform.position = new UnityEngine.Vector3(0, 0, 10);
                // The fake caster returns the source object for its GameObject getter and null for
                // every other call.
                var caster = MissionFlowTests.Fake<IUnityEntityController>.New();
                caster.Handle = (name, args) => name == "get_GameObject" ? source : null;
                var sparks = new GameObject("sparks").AddComponent<ParticleSystem>();
                // The effect type is looked up by its name, added as a component and given its
                // public fields through reflection.
                var type = typeof(AVisualEffect).Assembly.GetType("RENSAREN.UnityCommons.Effects.EmitParticleFromTargetPosition");
                var effect = (AVisualEffect)new GameObject("emit").AddComponent(type);
                type.GetField("ParticleSystem").SetValue(effect, sparks);
                type.GetField("TowardsSource").SetValue(effect, true);

                effect.Execute(MissionFlowTests.Fake<ITimeline>.New().Obj, new VisualEffectParametersBuilder().WithSource(caster.Obj)
                    .WithTargetPosition(new IntVector2D(10, 0), new UnityEngine.Vector3(10, 0, 0)).Build());

                // Placed at the target, it faces the source from there, not from where it stood before.
                Assert.Equal(new UnityEngine.Vector3(10, 0, 0), sparks.transform.position);
                // From the target (10, 0, 0) towards the source (0, 0, 10) the direction is (-10,
                // 0, 10), which normalizes to (-0.7071, 0, 0.7071).
                Assert.Equal(-0.7071f, sparks.transform.forward.x, 3);
                Assert.Equal(0.7071f, sparks.transform.forward.z, 3);
            }
            finally { PlayerLoop.Reset(); }
        }
    }
}
