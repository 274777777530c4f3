using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	/// <summary>
	/// Executes visualization items in parallel.
	/// </summary>
	/// <seealso cref="Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization.AVisualizationQueue" />
	/// <seealso cref="System.Collections.IEnumerable" />
	public class ParallelVisualizationQueue : AVisualizationQueue, IEnumerable
	{
		private readonly List<IVisualizationItem> mCurrentlyExecuting = new List<IVisualizationItem>();
		private readonly List<IVisualizationItem> mVizualizationItems = new List<IVisualizationItem>();

		private Action mFinishedCallback;

		public override int Count
		{
			get { return mVizualizationItems.Count; }
		}

		/// <summary>
		/// Gets the most significant currently executing item.
		/// </summary>
		/// <returns>Null if nothing is executing, the item that is allowed to time out if one exists, or the first currently executing item.</returns>
		public override IVisualizationItem GetInnerItem()
		{
			// An item that may time out is preferred, so callers see it ahead of the other running
			// items.
			var cameraItem = mCurrentlyExecuting.Find(v => v.IsAllowedToTimeout());
			return cameraItem ?? mCurrentlyExecuting.FirstOrDefault();
		}

		/// <summary>
		/// Starts all items of the queue at once.
		/// Items that do not finish immediately are kept as currently executing.
		/// </summary>
		/// <see cref="IsFinished" />
		public override void Execute()
		{
			// Items that finish inside Start are never kept; only the ones still running are
			// tracked.
			mCurrentlyExecuting.Clear();
			foreach (var visualizationItem in mVizualizationItems)
			{
				try
				{
					VisualizationQueueLogger.Instance?.StartChild(this, visualizationItem);
					visualizationItem.Start();

					if (!visualizationItem.IsFinished())
					{
						mCurrentlyExecuting.Add(visualizationItem);
					}
					else
					{
						VisualizationQueueLogger.Instance?.EndChild(this, visualizationItem);
					}
				}
				catch (Exception e)
				{
					Logger.Default.Error(
						"An error occurred while executing an visualization item of type '{0}'.\r\n{1}",
						visualizationItem.GetType(), e);
					VisualizationQueueLogger.Instance?.EndChild(this, visualizationItem);
				}
			}

			// With no running items no callback is stored, and the queue then relies on the base
			// to report finished.
			if (mCurrentlyExecuting.Count > 0)
				mFinishedCallback = GetFinishCallback();
		}

		/// <summary>
		/// Returns true if all items have finished, otherwise returns false.
		/// </summary>
		/// <returns>True if the queue is finished.</returns>
		public override bool IsFinished()
		{
			if (!base.IsFinished())
			{
				// Walks backwards so RemoveAt does not skip the next element.
				for (var i = mCurrentlyExecuting.Count - 1; i >= 0; i--)
				{
					var visualizationItem = mCurrentlyExecuting[i];

					if (visualizationItem.IsFinished())
					{
						VisualizationQueueLogger.Instance?.EndChild(this, visualizationItem);
						mCurrentlyExecuting.RemoveAt(i);
					}
				}

				// The callback fires once, when the last running item ends; after that, the base
				// reports finished and this block is skipped.
				if (mCurrentlyExecuting.Count == 0)
					mFinishedCallback();
			}

			return base.IsFinished();
		}

		/// <summary>
		/// Enqueues the visualization item.
		/// </summary>
		/// <param name="item">The visualization item to enqueue.</param>
		public override void Enqueue(IVisualizationItem item)
		{
			// Null items are dropped so the queue never holds them.
			if (item == null)
				return;

			mVizualizationItems.Add(item);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			return "Parallel Items - Start\n\t" +
			       string.Join("\n\t", mVizualizationItems.Select(m => m.ToString()).ToArray()) +
			       "\nParallel Items - End";
		}

		/// <summary>
		/// Enqueues the specified visualization item.
		/// </summary>
		/// <param name="item">The visualization item to enqueue.</param>
		public void Add(IVisualizationItem item)
		{
			Enqueue(item);
		}

		/// <summary>
		/// Lets collection initializer syntax be used together with Add.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return mVizualizationItems.GetEnumerator();
		}
	}
}
