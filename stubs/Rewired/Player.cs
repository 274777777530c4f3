// Stand-in for Rewired's Player: the actions of one player, read each frame from the enabled maps
// of its controllers; buttons, axes and press times are kept per action id, and the registered
// input event delegates are called for the event types that the frame produced.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public class Player
    {
        private class ActionState
        {
            public float value, previous;
            public float pressedSince = -1f, releasedAt = -1f, lastRepeat;
            public bool holdEnded;
            public bool pressed { get { return Math.Abs(value) > ReInput.ButtonDeadZone; } }
            public bool wasPressed { get { return Math.Abs(previous) > ReInput.ButtonDeadZone; } }
        }

        private class Registration
        {
            public Action<InputActionEventData> callback;
            public UpdateLoopType updateLoop;
            public InputActionEventType eventType;
            public int actionId = -1;
            public object[] arguments;
        }

        private readonly Dictionary<int, ActionState> mActions = new Dictionary<int, ActionState>();
        private readonly List<Registration> mDelegates = new List<Registration>();

        internal Player(int id, string name)
        {
            this.id = id;
            this.name = name;
            controllers = new ControllerHelper(this);
        }

        public int id { get; private set; }
        public string name { get; private set; }
        public ControllerHelper controllers { get; private set; }

        /// <summary>The controller type that moved an action of this player last.</summary>
        internal ControllerType? lastActiveControllerType { get; private set; }

        private ActionState State(int actionId)
        {
            ActionState s;
            if (!mActions.TryGetValue(actionId, out s))
                mActions[actionId] = s = new ActionState();
            return s;
        }

        public float GetAxis(int actionId) { return State(actionId).value; }
        /// <summary>
        /// This returns the same value as GetAxis, while in Rewired GetAxisRaw skips the
        /// sensitivity and smoothing applied to GetAxis.
        /// </summary>
        public float GetAxisRaw(int actionId) { return State(actionId).value; }
        public float GetAxisPrev(int actionId) { return State(actionId).previous; }
        public bool GetButton(int actionId) { return State(actionId).value > ReInput.ButtonDeadZone; }
        public bool GetButtonDown(int actionId) { var s = State(actionId); return s.value > ReInput.ButtonDeadZone && !(s.previous > ReInput.ButtonDeadZone); }
        public bool GetButtonUp(int actionId) { var s = State(actionId); return !(s.value > ReInput.ButtonDeadZone) && s.previous > ReInput.ButtonDeadZone; }
        public bool GetNegativeButton(int actionId) { return State(actionId).value < -ReInput.ButtonDeadZone; }
        public bool GetNegativeButtonDown(int actionId) { var s = State(actionId); return s.value < -ReInput.ButtonDeadZone && !(s.previous < -ReInput.ButtonDeadZone); }
        public bool GetNegativeButtonUp(int actionId) { var s = State(actionId); return !(s.value < -ReInput.ButtonDeadZone) && s.previous < -ReInput.ButtonDeadZone; }
        public bool GetAnyButton() { return mActions.Values.Any(s => s.pressed); }

        /// <summary>Seconds the action has been held (0 when it is not held).</summary>
        public double GetButtonTimePressed(int actionId)
        {
            var s = State(actionId);
            return s.pressed && s.pressedSince >= 0f ? Time.unscaledTime - s.pressedSince : 0.0;
        }

        public double GetButtonTimeUnpressed(int actionId)
        {
            var s = State(actionId);
            return !s.pressed && s.releasedAt >= 0f ? Time.unscaledTime - s.releasedAt : 0.0;
        }

        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop)
        {
            mDelegates.Add(new Registration { callback = callback, updateLoop = updateLoop, eventType = InputActionEventType.Update });
        }

        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, int actionId)
        {
            mDelegates.Add(new Registration { callback = callback, updateLoop = updateLoop, eventType = InputActionEventType.Update, actionId = actionId });
        }

        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId, params object[] arguments)
        {
            mDelegates.Add(new Registration { callback = callback, updateLoop = updateLoop, eventType = eventType, actionId = actionId, arguments = arguments });
        }

        public void RemoveInputEventDelegate(Action<InputActionEventData> callback)
        {
            mDelegates.RemoveAll(r => r.callback == callback);
        }

        public void RemoveAllEventListeners()
        {
            mDelegates.Clear();
        }

        /// <summary>Reads the actions from the enabled maps and calls the delegates.</summary>
        internal void Update(UpdateLoopType loop)
        {
            var values = new Dictionary<int, float>();
            foreach (ControllerMap map in controllers.maps.GetAllMaps())
            {
                if (!map.enabled || !map.controller.enabled || !map.controller.isConnected)
                    continue;
                foreach (ActionElementMap element in map.AllMaps)
                {
                    if (!element.enabled) continue;
                    float v = map.controller.GetElementValue(element);
                    if (element.axisRange == AxisRange.Positive) v = Math.Max(0f, v);
                    else if (element.axisRange == AxisRange.Negative) v = -Math.Max(0f, Math.Abs(v));
                    if (element.invert) v = -v;
                    float old;
                    if (!values.TryGetValue(element.actionId, out old) || Math.Abs(v) > Math.Abs(old))
                        values[element.actionId] = v;
                    if (Math.Abs(v) > ReInput.ButtonDeadZone)
                        lastActiveControllerType = map.controllerType;
                }
            }
            foreach (int actionId in mActions.Keys.Union(values.Keys).ToList())
            {
                var s = State(actionId);
                s.previous = s.value;
                float v;
                s.value = values.TryGetValue(actionId, out v) ? v : 0f;
                if (s.pressed && !s.wasPressed) { s.pressedSince = Time.unscaledTime; s.lastRepeat = Time.unscaledTime; s.holdEnded = false; }
                if (!s.pressed && s.wasPressed) s.releasedAt = Time.unscaledTime;
            }
            foreach (Registration r in mDelegates.ToList())
            {
                if (r.updateLoop != loop)
                    continue;
                // A registration without an action id is called only for actions this player has
                // already read or queried, because it walks mActions, while Rewired calls it for
                // every action defined in the input manager.
                foreach (int actionId in r.actionId >= 0 ? new[] { r.actionId } : mActions.Keys.ToArray())
                {
                    if (Fires(r, State(actionId)))
                        r.callback(new InputActionEventData(this, actionId, r.eventType, loop));
                }
            }
        }

        private static bool Fires(Registration r, ActionState s)
        {
            float now = Time.unscaledTime;
            float holdTime = r.arguments != null && r.arguments.Length > 0 ? Convert.ToSingle(r.arguments[0]) : 0f;
            float held = s.pressed ? now - s.pressedSince : 0f;
            switch (r.eventType)
            {
                case InputActionEventType.Update: return true;
                case InputActionEventType.ButtonJustPressed: return s.pressed && !s.wasPressed;
                case InputActionEventType.ButtonPressed: return s.pressed;
                case InputActionEventType.ButtonJustReleased: return !s.pressed && s.wasPressed;
                case InputActionEventType.ButtonUnpressed: return !s.pressed;
                case InputActionEventType.AxisActive: return s.value != 0f;
                case InputActionEventType.AxisInactive: return s.value == 0f;
                case InputActionEventType.ButtonRepeating:
                case InputActionEventType.ButtonJustPressedRepeating:
                case InputActionEventType.AxisActiveRepeating:
                    // Repeats come at the one ReInput.ButtonRepeatInterval for every action, with
                    // no separate first delay, while Rewired takes the repeat rate and delay from
                    // the action's input behavior.
                    if (s.pressed && !s.wasPressed) return true;
                    if (s.pressed && now - s.lastRepeat >= ReInput.ButtonRepeatInterval) { s.lastRepeat = now; return true; }
                    return false;
                case InputActionEventType.ButtonHoldingForTime:
                case InputActionEventType.AxisHoldingForTime:
                    return s.pressed && held >= holdTime;
                case InputActionEventType.ButtonHoldingForTimeEnded:
                case InputActionEventType.AxisHoldingForTimeEnded:
                    return !s.pressed && s.wasPressed && s.releasedAt - s.pressedSince >= holdTime;
                default: return false;
            }
        }

        public class ControllerHelper
        {
            private readonly Player mPlayer;
            private readonly List<Joystick> mJoysticks = new List<Joystick>();

            internal ControllerHelper(Player player)
            {
                mPlayer = player;
                maps = new MapHelper();
            }

            public Keyboard Keyboard { get { return ReInput.controllers.Keyboard; } }
            public Mouse Mouse { get { return ReInput.controllers.Mouse; } }
            public IList<Joystick> Joysticks { get { return mJoysticks.AsReadOnly(); } }
            public int joystickCount { get { return mJoysticks.Count; } }
            public MapHelper maps { get; private set; }

            public void AddController(Joystick joystick, bool removeFromOtherPlayers)
            {
                if (removeFromOtherPlayers)
                    foreach (Player p in ReInput.players.AllPlayers)
                        p.controllers.mJoysticks.Remove(joystick);
                if (!mJoysticks.Contains(joystick))
                    mJoysticks.Add(joystick);
            }

            public void RemoveController(Joystick joystick)
            {
                mJoysticks.Remove(joystick);
            }
        }

        public class MapHelper
        {
            private readonly List<ControllerMap> mMaps = new List<ControllerMap>();

            public IEnumerable<ControllerMap> GetAllMaps() { return mMaps.ToList(); }
            public IEnumerable<ControllerMap> GetAllMaps(ControllerType type) { return mMaps.Where(m => m.controllerType == type).ToList(); }

            public void AddMap(ControllerMap map)
            {
                mMaps.Add(map);
            }

            public void SetAllMapsEnabled(bool enabled)
            {
                foreach (ControllerMap m in mMaps) m.enabled = enabled;
            }

            public void SetAllMapsEnabled(bool enabled, ControllerType type)
            {
                foreach (ControllerMap m in mMaps) if (m.controllerType == type) m.enabled = enabled;
            }

            public void SetMapsEnabled(bool enabled, int categoryId)
            {
                foreach (ControllerMap m in mMaps) if (m.categoryId == categoryId) m.enabled = enabled;
            }

            public void SetMapsEnabled(bool enabled, ControllerType type, int categoryId)
            {
                foreach (ControllerMap m in mMaps) if (m.controllerType == type && m.categoryId == categoryId) m.enabled = enabled;
            }

            private IEnumerable<ActionElementMap> ElementMaps(Func<ControllerMap, bool> which, int actionId, bool skipDisabledMaps)
            {
                return mMaps.Where(m => which(m) && (m.enabled || !skipDisabledMaps))
                    .SelectMany(m => m.AllMaps).Where(e => e.actionId == actionId);
            }

            public ActionElementMap GetFirstElementMapWithAction(ControllerType type, int actionId, bool skipDisabledMaps)
            {
                return ElementMaps(m => m.controllerType == type, actionId, skipDisabledMaps).FirstOrDefault();
            }

            public ActionElementMap GetFirstElementMapWithAction(Controller controller, int actionId, bool skipDisabledMaps)
            {
                return ElementMaps(m => m.controller == controller, actionId, skipDisabledMaps).FirstOrDefault();
            }

            /// <summary>
            /// This returns every element map bound to the action, axes included, while Rewired
            /// returns only the button maps.
            /// </summary>
            public IEnumerable<ActionElementMap> ButtonMapsWithAction(ControllerType type, int actionId, bool skipDisabledMaps)
            {
                return ElementMaps(m => m.controllerType == type, actionId, skipDisabledMaps).ToList();
            }

            public IEnumerable<ActionElementMap> ElementMapsWithAction(int actionId, bool skipDisabledMaps)
            {
                return ElementMaps(m => true, actionId, skipDisabledMaps).ToList();
            }
        }
    }

    /// <summary>What a registered delegate gets: the player, action and event of the call.</summary>
    public struct InputActionEventData
    {
        private readonly Player mPlayer;

        public InputActionEventData(Player player, int actionId, InputActionEventType eventType, UpdateLoopType updateLoop)
        {
            mPlayer = player;
            this.actionId = actionId;
            this.eventType = eventType;
            this.updateLoop = updateLoop;
        }

        public int playerId { get { return mPlayer != null ? mPlayer.id : -1; } }
        public Player player { get { return mPlayer; } }
        public int actionId { get; private set; }
        public InputActionEventType eventType { get; private set; }
        public UpdateLoopType updateLoop { get; private set; }

        public float GetAxis() { return mPlayer != null ? mPlayer.GetAxis(actionId) : 0f; }
        public float GetAxisRaw() { return mPlayer != null ? mPlayer.GetAxisRaw(actionId) : 0f; }
        public float GetAxisPrev() { return mPlayer != null ? mPlayer.GetAxisPrev(actionId) : 0f; }
        public bool GetButton() { return mPlayer != null && mPlayer.GetButton(actionId); }
        public bool GetButtonDown() { return mPlayer != null && mPlayer.GetButtonDown(actionId); }
        public bool GetButtonUp() { return mPlayer != null && mPlayer.GetButtonUp(actionId); }
        public bool GetNegativeButton() { return mPlayer != null && mPlayer.GetNegativeButton(actionId); }
        public bool GetNegativeButtonDown() { return mPlayer != null && mPlayer.GetNegativeButtonDown(actionId); }
        public bool GetNegativeButtonUp() { return mPlayer != null && mPlayer.GetNegativeButtonUp(actionId); }
        public double GetButtonTimePressed() { return mPlayer != null ? mPlayer.GetButtonTimePressed(actionId) : 0.0; }

        /// <summary>Whether the action's value this frame came from a controller of that type.</summary>
        public bool IsCurrentInputSource(ControllerType controllerType)
        {
            // This compares the controller type that last moved any action of this player, which
            // stays set after release, not the source of this action, while Rewired answers for
            // the action itself.
            return mPlayer != null && mPlayer.lastActiveControllerType == controllerType;
        }
    }
}
