// Stand-in for Rewired's controllers: a keyboard and a mouse (read from UnityEngine.Input) and
// joysticks, each with element values by element identifier id; a controller map binds elements
// to action ids (ActionElementMap).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public abstract class Controller
    {
        private readonly Dictionary<int, float> mElementValues = new Dictionary<int, float>();

        protected Controller(int id, string name, ControllerType type)
        {
            this.id = id;
            this.name = name;
            this.type = type;
            isConnected = true;
        }

        public int id { get; private set; }
        public string name { get; private set; }
        public ControllerType type { get; private set; }
        public bool isConnected { get; internal set; }
        public bool enabled { get; set; } = true;

        /// <summary>The value an element gives for a binding (0 when untouched).</summary>
        public virtual float GetElementValue(ActionElementMap map)
        {
            float v;
            return mElementValues.TryGetValue(map.elementIdentifierId, out v) ? v : 0f;
        }

        /// <summary>Stores the state the device reports for one element.</summary>
        public void SetElementValue(int elementIdentifierId, float value)
        {
            mElementValues[elementIdentifierId] = value;
        }
    }

    public sealed class Keyboard : Controller
    {
        public Keyboard() : base(0, "Keyboard", ControllerType.Keyboard) { }

        public override float GetElementValue(ActionElementMap map)
        {
            if (map.keyCode != KeyCode.None && UnityEngine.Input.GetKey(map.keyCode))
                return 1f;
            return base.GetElementValue(map);
        }
    }

    public sealed class Mouse : Controller
    {
        public Mouse() : base(0, "Mouse", ControllerType.Mouse)
        {
            isConnected = UnityEngine.Input.mousePresent;
        }

        public override float GetElementValue(ActionElementMap map)
        {
            // Elements 3..9 are the mouse buttons 0..6.
            int button = map.elementIdentifierId - 3;
            if (button >= 0 && button < 7 && UnityEngine.Input.GetMouseButton(button))
                return 1f;
            return base.GetElementValue(map);
        }
    }

    public sealed class Joystick : Controller
    {
        public Joystick(int id, string name, Guid hardwareTypeGuid) : base(id, name, ControllerType.Joystick)
        {
            this.hardwareTypeGuid = hardwareTypeGuid;
        }

        public Guid hardwareTypeGuid { get; private set; }
    }

    /// <summary>One binding of a controller element to an action.</summary>
    public class ActionElementMap
    {
        public int id { get; set; }
        public int actionId { get; set; }
        public int elementIdentifierId { get; set; }
        public string elementIdentifierName { get; set; }
        public AxisRange axisRange { get; set; }
        public KeyCode keyCode { get; set; }
        public bool invert { get; set; }
        /// <summary>A disabled element is skipped when the player reads its controllers.</summary>
        public bool enabled { get; set; } = true;
        public ControllerMap controllerMap { get; internal set; }
    }

    /// <summary>The bindings of one controller for one category (and layout).</summary>
    public class ControllerMap
    {
        private readonly List<ActionElementMap> mMaps = new List<ActionElementMap>();

        public ControllerMap(int id, int categoryId, int layoutId, Controller controller)
        {
            this.id = id;
            this.categoryId = categoryId;
            this.layoutId = layoutId;
            this.controller = controller;
            enabled = true;
        }

        public int id { get; private set; }
        public int categoryId { get; private set; }
        public int layoutId { get; private set; }
        public bool enabled { get; set; }
        public Controller controller { get; private set; }
        public ControllerType controllerType { get { return controller.type; } }
        public IList<ActionElementMap> AllMaps { get { return mMaps.AsReadOnly(); } }
        public IEnumerable<ActionElementMap> ButtonMaps { get { return mMaps; } }

        public void Add(ActionElementMap map)
        {
            map.controllerMap = this;
            mMaps.Add(map);
        }
    }
}

namespace Rewired.Data.Mapping
{
    /// <summary>The definition of one joystick hardware type, known by its Guid.</summary>
    public class HardwareJoystickMap : ScriptableObject
    {
        public System.Guid Guid;
        public string ControllerName;
    }
}
