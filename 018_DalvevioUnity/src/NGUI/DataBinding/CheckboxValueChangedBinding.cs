/*
 * Passes each new checkbox value to an action while initialized. The adapting handler is built
 * once in the constructor, so Dispose removes the very delegate instance that Initialize added; a
 * freshly built lambda would not match.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class CheckboxValueChangedBinding : IBinding
    {
        private readonly ILogicCheckbox mElement;
        private readonly EventHandler<ValueChangedEventArgs<bool>> mAction;

        public CheckboxValueChangedBinding(ILogicCheckbox element, Action<bool> action)
        {
            mElement = element;
            mAction = (s, e) => action(e.Value);
        }

        public void Dispose()
        {
            mElement.OnValueChanged -= mAction;
        }

        public void Initialize()
        {
            mElement.OnValueChanged += mAction;
        }
    }
}
