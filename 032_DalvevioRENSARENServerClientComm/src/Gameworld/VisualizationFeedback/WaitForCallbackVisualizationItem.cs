/*
 * A visualization item that stays unfinished until Finish is called, whether Finish comes before
 * or after the item executes.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Logging;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	public class WaitForCallbackVisualizationItem : AVisualizationItem
	{
		private readonly string mDebugName;

		private bool mCallbackCalled;
		private bool mExecuted;
		private Action mFinishedCallback;

		public WaitForCallbackVisualizationItem(string debugName = "")
		{
			mDebugName = debugName;
		}

		public override void Execute()
		{
			mExecuted = true;
			// If Finish already ran, no callback is requested and the item does not wait.
			if (!mCallbackCalled)
				mFinishedCallback = GetFinishCallback();
		}

		public void Finish()
		{
			// A second Finish call only logs an error.
			if (mCallbackCalled)
			{
				Logger.Default.Error($"{nameof(WaitForCallbackVisualizationItem)}: Finished called twice");
				return;
			}
			mCallbackCalled = true;
			// Before Execute there is no callback to invoke. Execute then sees mCallbackCalled and
			// skips waiting.
			if (mExecuted)
				mFinishedCallback();
		}

		public override string ToString()
		{
			return $"{nameof(WaitForCallbackVisualizationItem)}(debugName: {mDebugName})";
		}
	}
}
