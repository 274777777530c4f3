/*
 * Binds a parameterless action to one of four mouse events on a logic element: down, enter, leave
 * and up. Each class wraps the action in the matching event-handler delegate type, ignoring sender
 * and arguments. It adds the wrapper to the event in Initialize and removes it in Dispose.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class MouseDownEventBinding : IBinding
    {
        private readonly ILogicElement mElement;
        private readonly ALogicElement.OnMouseDownEventHandler mAction;

        public MouseDownEventBinding(ILogicElement element, Action action)
        {
            mElement = element;
            // The wrapper is created once and kept in a field because removal needs the same
            // delegate instance that was added. A fresh lambda in Dispose would not match, and the
            // handler would stay attached.
            mAction = (sender, e) => action();
        }
        public void Dispose()
        {
            mElement.OnMouseDown -= mAction;
        }
        public void Initialize()
        {
            // Calling Initialize twice adds the handler twice, and one Dispose then removes only
            // one of them.
            mElement.OnMouseDown += mAction;
        }
    }

    public class MouseEnterBinding : IBinding
    {
        private readonly ILogicElement mElement;
        private readonly ALogicElement.OnMouseEnterEventHandler mAction;

        public MouseEnterBinding(ILogicElement element, Action action)
        {
            mElement = element;
            // Same pattern as MouseDownEventBinding: the stored wrapper lets Dispose detach
            // exactly what Initialize attached.
            mAction = (sender, e) => action();
        }
        public void Dispose()
        {
            mElement.OnMouseEnter -= mAction;
        }
        public void Initialize()
        {
            mElement.OnMouseEnter += mAction;
        }
    }

    public class MouseLeaveBinding : IBinding
    {
        private readonly ILogicElement mElement;
        private readonly ALogicElement.OnMouseLeaveEventHandler mAction;

        public MouseLeaveBinding(ILogicElement element, Action action)
        {
            mElement = element;
            mAction = (sender, e) => action();
        }
        public void Dispose()
        {
            mElement.OnMouseLeave -= mAction;
        }
        public void Initialize()
        {
            mElement.OnMouseLeave += mAction;
        }
    }

    public class MouseUpEventBinding : IBinding
    {
        private readonly ILogicElement mElement;
        private readonly ALogicElement.OnMouseUpEventHandler mAction;

        public MouseUpEventBinding(ILogicElement element, Action action)
        {
            mElement = element;
            mAction = (sender, e) => action();
        }
        public void Dispose()
        {
            mElement.OnMouseUp -= mAction;
        }
        public void Initialize()
        {
            mElement.OnMouseUp += mAction;
        }
    }
}
