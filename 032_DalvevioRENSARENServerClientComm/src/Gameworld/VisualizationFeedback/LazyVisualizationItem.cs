/*
 * A visualization item that creates its real item only when it executes. It then starts that item
 * and reports finished once the inner item does.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	public class LazyVisualizationItem : AVisualizationItem
	{
		private readonly Func<IVisualizationItem> mCreateFunc;
		private readonly string mDebugHint;
		private IVisualizationItem mItem;
		private Action mFinishedCallback;

		public LazyVisualizationItem(Func<IVisualizationItem> createFunc, string debugHint = "")
		{
			mCreateFunc = createFunc;
			mDebugHint = debugHint;
		}

		public override IVisualizationItem GetInnerItem()
		{
			return mItem;
		}

		public override void Execute()
		{
			try
			{
				// A failure in the factory is logged together with the debug hint and swallowed,
				// and no inner item is started.
				mItem = mCreateFunc();
			}
			catch (Exception e)
			{
				Logger.Debug.Error(
					"Something happened during lazy visualizationItem creation: {0}\n{1}",
					mDebugHint, e);
			}

			if (mItem != null)
			{
				VisualizationQueueLogger.Instance?.StartChild(this, mItem);
				mItem.Start();
				// The finish callback is requested only for an inner item that is still running
				// after Start.
				if (!mItem.IsFinished())
				{
					mFinishedCallback = GetFinishCallback();
				}
			}
		}

		public override bool IsFinished()
		{
			if (!base.IsFinished() && mItem.IsFinished())
			{
				VisualizationQueueLogger.Instance?.EndChild(this, mItem);
				// The callback runs on the first poll that sees the inner item done, and is then
				// cleared.
				mFinishedCallback();
				mFinishedCallback = null;
			}

			return base.IsFinished();
		}

		public override string ToString()
		{
			return $"Lazy({mItem}, debugHint: '{mDebugHint}')";
		}
	}
}
