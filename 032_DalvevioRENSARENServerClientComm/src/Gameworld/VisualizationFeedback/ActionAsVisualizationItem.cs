/*
 * Wraps a delegate as a visualization item that invokes it when executed.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	public class ActionAsVisualizationItem : AVisualizationItem
	{
		private readonly Action mAction;

		public ActionAsVisualizationItem(Action action)
		{
			mAction = action;
		}

		public override void Execute()
		{
			mAction.Invoke();
		}

		public override string ToString()
		{
			// Target is null for a static method, so the declaring type names it instead.
			var typeName = mAction.Target?.GetType().FullName ?? mAction.Method.DeclaringType?.FullName;
			return $"Action({typeName}.{mAction.Method.Name})";
		}
	}
}
