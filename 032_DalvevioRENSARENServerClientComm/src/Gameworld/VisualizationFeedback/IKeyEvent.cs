/*
 * Binds a key string to an OnPressed event that subscribers can attach to.
 */
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	public interface IKeyEvent
	{
		event Action OnPressed;
		string Key { get; }
	}
}
