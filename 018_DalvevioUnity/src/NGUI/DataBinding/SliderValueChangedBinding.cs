/*
 * Writes a fixed initial value into a logic slider and forwards the slider's later value changes
 * to a callback until Dispose.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class SliderValueChangedBinding : IBinding
	{
		private readonly ILogicSlider mElement;
		private readonly EventHandler<ValueChangedEventArgs<float>> mAction;
		private readonly float mInitialValue;

		public SliderValueChangedBinding(ILogicSlider element, Action<float> action, float initialValue)
		{
			mElement = element;
			mInitialValue = initialValue;
			mAction = (s, e) => action(e.Value);
		}

		public void Initialize()
		{
			mElement.OnValueChanged += mAction;
			// The value is assigned after subscribing. If the slider raises OnValueChanged for
			// this assignment, the callback receives initialValue. No direct callback call is made
			// here.
			mElement.Value = mInitialValue;
		}

		public void Dispose()
		{
			mElement.OnValueChanged -= mAction;
		}
	}
}
