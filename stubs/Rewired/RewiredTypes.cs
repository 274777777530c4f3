// Stand-in for Rewired's enums and small data types: controller kinds, the input event types that
// delegates register for, axis ranges, controller status events, and the attribute of the
// generated action-id constants (Rewired.Dev.ActionIdFieldInfo).
using System;

namespace Rewired
{
    public enum ControllerType { Keyboard = 0, Mouse = 1, Joystick = 2, Custom = 20 }

    public enum UpdateLoopType { Update = 0, FixedUpdate = 1, OnGUI = 2 }

    public enum AxisRange { Full = 0, Positive = 1, Negative = 2 }

    public enum InputActionEventType
    {
        Update = 0,
        ButtonJustPressed = 1,
        ButtonPressed = 2,
        ButtonJustReleased = 3,
        ButtonUnpressed = 4,
        ButtonRepeating = 5,
        ButtonHoldingForTime = 6,
        ButtonHoldingForTimeEnded = 7,
        AxisActive = 8,
        AxisInactive = 9,
        AxisHoldingForTime = 10,
        AxisHoldingForTimeEnded = 11,
        ButtonJustPressedRepeating = 12,
        AxisActiveRepeating = 13,
    }

    public class ControllerStatusChangedEventArgs : EventArgs
    {
        public ControllerStatusChangedEventArgs(string name, int controllerId, ControllerType controllerType)
        {
            this.name = name;
            this.controllerId = controllerId;
            this.controllerType = controllerType;
        }

        public string name { get; private set; }
        public int controllerId { get; private set; }
        public ControllerType controllerType { get; private set; }
    }
}

namespace Rewired.Dev
{
    /// <summary>Marks a generated constant as the id of an input action.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ActionIdFieldInfoAttribute : Attribute
    {
        public string categoryName;
        public string friendlyName;
    }
}
