/*
 * Runs visualization items one after another. Execute starts items from the front, passing over
 * any that finish at once or throw, and stops at the first one still running. Each IsFinished poll
 * checks that current item; when it is done, the poll dequeues it and starts the following items
 * in the same way. When the queue empties, the finish callback from the base class is invoked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	public class VisualizationQueue : AVisualizationQueue, IEnumerable
	{
		private readonly string mDebugHint;

		private readonly Queue<IVisualizationItem> mVisualizationItemQueue;
		private IVisualizationItem mCurrentItem;
		private Action mFinishedCallback;

		public override int Count => mVisualizationItemQueue.Count;

		public override IVisualizationItem GetInnerItem()
		{
			return mCurrentItem;
		}

		/// <summary>
		/// The debug hint is used only in ToString.
		/// </summary>
		public VisualizationQueue(string debugHint = "")
		{
			mDebugHint = debugHint;
			mVisualizationItemQueue = new Queue<IVisualizationItem>();
		}

		public override void Enqueue(IVisualizationItem item)
		{
			if (item == null)
				return;

			VisualizationQueueLogger.Instance?.EnqueueChild(item);
			mVisualizationItemQueue.Enqueue(item);
		}

		public override void Execute()
		{
			// If every item finishes synchronously, the queue is already empty here and no finish
			// callback is requested.
			Next();
			if (mVisualizationItemQueue.Count > 0)
			{
				mFinishedCallback = GetFinishCallback();
			}
		}

		private void Next()
		{
			while (mVisualizationItemQueue.Count > 0)
			{
				// Peek rather than Dequeue keeps the running item in the queue, so Count includes
				// it until FinishCurrentItem removes it.
				mCurrentItem = mVisualizationItemQueue.Peek();
				try
				{
					VisualizationQueueLogger.Instance?.StartChild(this, mCurrentItem);
					mCurrentItem.Start();
				}
				catch (Exception e)
				{
					Logger.Default.Error(
						"An error occurred while executing an visualization item of type '{0}'.\r\n{1}",
						mCurrentItem?.GetType(), e);
					// A throwing item is treated as finished, so one failure does not stall the
					// rest of the queue.
					FinishCurrentItem();
					continue;
				}

				if (mCurrentItem.IsFinished())
				{
					FinishCurrentItem();
				}
				else
				{
					break;
				}
			}
		}

		private void FinishCurrentItem()
		{
			VisualizationQueueLogger.Instance?.EndChild(this, mCurrentItem);
			mVisualizationItemQueue.Dequeue();
			mCurrentItem = null;
		}

		public override bool IsFinished()
		{
			if (!base.IsFinished())
			{
				if (mCurrentItem.IsFinished())
				{
					FinishCurrentItem();
					Next();
				}

				if (mVisualizationItemQueue.Count == 0)
				{
					mFinishedCallback();
				}
			}

			return base.IsFinished();
		}

		public override string ToString()
		{
			var currentString = mCurrentItem != null
				? mCurrentItem.ToString()
				: "<null>";
			return $"{nameof(VisualizationQueue)}(hint: {mDebugHint}, current: {currentString})";
		}

		public void Add(IVisualizationItem visualizationItem)
		{
			Enqueue(visualizationItem);
		}

		public IEnumerator GetEnumerator()
		{
			return mVisualizationItemQueue.GetEnumerator();
		}
	}
}
