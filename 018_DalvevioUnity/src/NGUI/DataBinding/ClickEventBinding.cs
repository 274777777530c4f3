/*
 * Runs a parameterless action on each click of a logic element, dropping sender and event
 * arguments. The handler is created once in the constructor, so the -= in Dispose matches the +=
 * in Initialize.
 */
using System;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ClickEventBinding : IBinding
    {
        private readonly ILogicElement mElement;
        private readonly ALogicElement.OnClickEventHandler mAction;

        public ClickEventBinding(ILogicElement element, Action action)
        {
            mElement = element;
            mAction = (s, e) => action();
        }

        public void Dispose()
        {
            mElement.OnClick -= mAction;
        }

        public void Initialize()
        {
            mElement.OnClick += mAction;
        }
    }
}
