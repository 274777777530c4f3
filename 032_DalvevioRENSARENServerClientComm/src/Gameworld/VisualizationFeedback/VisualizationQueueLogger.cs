/*
 * Holds an optional global queue logger; when it is null, logging is skipped.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	public class VisualizationQueueLogger
	{
		public static IVisualizationQueueLogger Instance { get; set; }
	}
}
