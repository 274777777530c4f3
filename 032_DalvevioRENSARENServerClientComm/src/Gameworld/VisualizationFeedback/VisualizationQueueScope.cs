/*
 * Tells the global queue logger, if one is set, to start a scope on construction and stop it on
 * Dispose; use it in a using block.
 */
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	public class VisualizationQueueScope : IDisposable
	{
		private readonly object mScope;

		public VisualizationQueueScope(object scope)
		{
			mScope = scope;
			VisualizationQueueLogger.Instance?.StartScope(scope);
		}

		public void Dispose()
		{
			VisualizationQueueLogger.Instance?.StopScope(mScope);
		}
	}
}
