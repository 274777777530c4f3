/*
 * Drives a bool setter from a logic element's tooltip: true when the tooltip opens, false when it
 * closes.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class TooltipEventBinding : IBinding
	{
		private readonly ILogicElement mElement;
		private readonly Action<bool> mSetter;

		public TooltipEventBinding(ILogicElement element, Action<bool> setter)
		{
			mElement = element;
			mSetter = setter;
		}

		public void Initialize()
		{
			// The setter is not called here, so it keeps whatever it held until the first tooltip
			// event.
			mElement.OnToolTipOpening += OnOpening;
			mElement.OnToolTipClosing += OnClosing;
		}

		public void Dispose()
		{
			// Removing the method groups works because delegates compare equal by target and
			// method.
			mElement.OnToolTipOpening -= OnOpening;
			mElement.OnToolTipClosing -= OnClosing;
		}

		private void OnClosing(ILogicElement element, EventArgs args)
		{
			mSetter(false);
		}

		private void OnOpening(ILogicElement element, EventArgs args)
		{
			mSetter(true);
		}
	}
}
