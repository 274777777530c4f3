/*
 * Lets visualization items be queued and counted.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	/// <summary>
	/// The queue is itself an IVisualizationItem, so one queue can be enqueued into another.
	/// </summary>
	public interface IVisualizationQueue : IVisualizationItem
	{
		int Count { get; }
		void Enqueue(IVisualizationItem item);
	}
}
