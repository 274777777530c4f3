/*
 * Keeps a list of target-result handlers and fires them in reverse order of subscription, so the
 * handler added last runs first. Adding the same handler twice makes it run twice. Removing a
 * handler takes out its first occurrence only.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.Selection
{
	public class SelectedTarget : SelectedEntity, ISelectedTarget
	{
		private readonly List<EventHandler> mOnTargetResultChanged = new List<EventHandler>();

		public void OnResultChanged()
		{
			InvokeTargetResultChanged(EventArgs.Empty);
		}

		public event EventHandler OnTargetResultChanged
		{
			add => mOnTargetResultChanged.Add(value);
			remove => mOnTargetResultChanged.Remove(value);
		}

		private void InvokeTargetResultChanged(EventArgs eventArgs)
		{
			// OfType skips any null entries that were added to the list.
			foreach (var mOnTargetPreviewChanged in mOnTargetResultChanged.OfType<EventHandler>().Reverse())
			{
				mOnTargetPreviewChanged(this, eventArgs);
			}
		}
	}
}
