/*
 * Runs queued items one at a time. The start action gets each item plus a callback that it must
 * invoke to start the next one, and the empty callback fires once the queue drains.
 */
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.Utilities
{
  public class ImmediateVisualizationQueue<T> : IImmediateVisualizationQueue<T>
  {
    private readonly Action mQueueEmpty;
    private readonly Action<T, Action> mStartAction;
    private readonly Queue<T> mQueue = new Queue<T>();

    private bool mIsWorking;

    public ImmediateVisualizationQueue(Action<T, Action> startAction, Action queueEmpty)
    {
      mStartAction = startAction;
      mQueueEmpty = queueEmpty;
    }

    public void Enqueue(T item)
    {
      mQueue.Enqueue(item);

      // While an item is running, a new item only waits in the queue.
      if (!mIsWorking)
        Next();
    }

    private void Next()
    {
      if (mQueue.Count > 0)
      {
        mIsWorking = true;
        var image = mQueue.Dequeue();
        mStartAction(image, Next);
      }
      else
      {
        mIsWorking = false;
        mQueueEmpty();
      }
    }
  }
}
