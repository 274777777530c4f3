/*
 * Enqueues platform errors with confirm and cancel callbacks, clears them, and accepts a new input
 * map object.
 */
using Dalvevio.Platform;
using RENSAREN.UnityCommons.Input;
using System;

namespace RENSAREN.Client.UIController.Misc
{
	public interface IPlatformNotificationManager
	{
		void Clear();
		void Enqueue(PlatformError error, Action confirm, Action cancel);

		void SetNewInputHandle(InputMapObject inputMapObject);
	}
}
