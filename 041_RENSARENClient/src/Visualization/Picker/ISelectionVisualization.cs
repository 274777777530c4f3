/*
 * Disposable, screenshot-mode-aware selection display that can update, optionally forced, and
 * hide.
 */
using System;
using RENSAREN.UnityCommons;

namespace RENSAREN.Client.Visualization.Picker
{
	public interface ISelectionVisualization : IScreenshotModeAware, IDisposable
	{
		void Update(bool forceUpdate = false);
        void Hide();
    }
}
