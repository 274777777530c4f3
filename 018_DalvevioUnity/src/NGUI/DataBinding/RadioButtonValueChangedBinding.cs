/*
 * Forwards a logic radio button's bool value to a callback. The callback gets the current value
 * once at Initialize and again on every OnValueChanged until Dispose.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class RadioButtonValueChangedBinding : IBinding
	{
		private readonly ILogicRadioButton mElement;
		private readonly EventHandler<ValueChangedEventArgs<bool>> mAction;

		public RadioButtonValueChangedBinding(ILogicRadioButton element, Action<bool> action)
		{
			mElement = element;
			// The wrapper is kept in a field so the same delegate instance can be removed in
			// Dispose.
			mAction = (s, e) => action(e.Value);
		}

		public void Initialize()
		{
			mElement.OnValueChanged += mAction;
			// Pushes the current state immediately with a null sender, so the callback never waits
			// for a first change.
			mAction(null, new ValueChangedEventArgs<bool>(mElement.Value));
		}

		public void Dispose()
		{
			mElement.OnValueChanged -= mAction;
		}
	}
}
