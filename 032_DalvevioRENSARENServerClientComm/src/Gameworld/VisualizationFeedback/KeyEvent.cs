/*
 * A named key whose InvokePressed raises OnPressed and does nothing when no handler is subscribed.
 */
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	public class KeyEvent : IKeyEvent
	{
		public string Key { get; }

		public event Action OnPressed;

		public KeyEvent(string key)
		{
			Key = key;
		}

		public void InvokePressed()
		{
			OnPressed?.Invoke();
		}
	}
}
