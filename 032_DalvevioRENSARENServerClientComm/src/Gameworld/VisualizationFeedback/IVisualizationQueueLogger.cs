/*
 * Receives logging callbacks for activities, scopes, visualization items, child items and timeouts
 * during visualization playback.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	public interface IVisualizationQueueLogger
	{
		/// <summary>
		/// Most callbacks come in start and finish pairs; a logger that tracks nesting relies on
		/// these pairs matching.
		/// </summary>
		void StartActivity(Activity activity);
		void FinishedActivity(Activity activity);

		/// <summary>
		/// A scope is a plain object, so any value can mark a logged region.
		/// </summary>
		void StartScope(object scope);
		void StopScope(object scope);

		void StartVisualization(IVisualizationItem visualizationItem);
		void EndVisualization(IVisualizationItem visualizationItem);

		/// <summary>
		/// Child callbacks take both the parent and the child, so a log can rebuild the tree.
		/// </summary>
		void EndChild(IVisualizationItem parent, IVisualizationItem child);
		void StartChild(IVisualizationItem parent, IVisualizationItem child);

		void EnqueueChild(IVisualizationItem item);

		/// <summary>
		/// Reports the inner item that was current when the visualization timed out.
		/// </summary>
		void VisualizationTimedOut(IVisualizationItem currentInnerItem);
	}
}
