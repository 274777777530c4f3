/*
 * Subscribes a callback to a logic input's TextSubmitted event between Initialize and Dispose.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class TextSubmittedBinding : IBinding
	{
		private readonly ILogicInput mElement;
		private readonly EventHandler<TextSubmittedEventArgs> mCallback;

		public TextSubmittedBinding(ILogicInput element, EventHandler<TextSubmittedEventArgs> callback)
		{
			mElement = element;
			mCallback = callback;
		}

		public void Initialize()
		{
			// No initial call is made; the callback fires only on a real submission.
			mElement.TextSubmitted += mCallback;
		}

		public void Dispose()
		{
			mElement.TextSubmitted -= mCallback;
		}
	}
}
