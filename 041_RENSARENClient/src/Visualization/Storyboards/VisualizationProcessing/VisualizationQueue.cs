using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
  /// <summary>
  /// Runs its items in order and is itself an item, so a whole sequence can be queued in another
  /// queue. Execute stores the callback and starts Next. Each item finishes by calling Next, and
  /// once the queue is empty the stored callback is invoked. Enqueue returns this so calls can be
  /// chained.
  /// </summary>
  public class VisualizationQueue : IVisualizationQueue, IVisualizationItem
  {
    private readonly Queue<IVisualizationItem> mVisualizationItemQueue;
    private Action mCallback;
    private IVisualizationItem mCurrentItem;

    public VisualizationQueue()
    {
      mVisualizationItemQueue = new Queue<IVisualizationItem>();
    }


    public IVisualizationQueue Enqueue(IVisualizationItem item)
    {
      mVisualizationItemQueue.Enqueue(item);
      return this;
    }

    public void Execute(Action callback)
    {
      mCallback = callback;
      Next();
    }

    private void Next()
    {
      if (mVisualizationItemQueue.Count == 0)
        End();
      else
      {
        mCurrentItem = mVisualizationItemQueue.Dequeue();
        try
        {
          // Synchronous items call Next from inside Execute, so a long run of them nests deeper on
          // the call stack.
          mCurrentItem.Execute(Next);
        }
        catch (Exception ex)
        {
          // A throwing item is logged and skipped, and the sequence continues.
          Logger.Error("An error occurred while executing an visualization item of type '{0}'.\r\n{1}", mCurrentItem.GetType(), ex);
          Next();
        }
      }
    }

    private void End()
    {
      // A null callback is allowed; the sequence then just ends.
      if (mCallback != null)
        mCallback();
    }

    public IEnumerable<IVisualizationItem> Items
    {
      // This is the live queue, so it shrinks as items are dequeued during execution.
      get { return mVisualizationItemQueue; }
    }
  }
}
