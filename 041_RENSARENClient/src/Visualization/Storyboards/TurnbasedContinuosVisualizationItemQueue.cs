/*
 * Runs visualization items one at a time, driven by the update loop. Update does nothing while
 * stopped. When no item is current, it dequeues the next one and executes it, and the item's
 * completion callback clears CurrentVisualizationItem so that a later Update can start another. At
 * most one item starts per Update, even if items finish synchronously, and an item that never
 * calls its callback stalls the queue. Stop only prevents new items from starting; a running item
 * still finishes and clears itself.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Visualization.Storyboards
{
  public class TurnbasedContinuosVisualizationItemQueue :
    IContinuosVisualizationItemQueue,
    IUpdatableSystem
  {
    private bool mIsRunning = false;
    private readonly Queue<IVisualizationItem> mVisualizationItems = new Queue<IVisualizationItem>();

    public IVisualizationItem CurrentVisualizationItem { get; private set; }

    public void Update(IDeltaTime delta)
    {
      if (!mIsRunning)
        return;
      if (CurrentVisualizationItem == null)
      {
        if (mVisualizationItems.Count == 0)
          return;
        NextStoryboard();
      }
    }

    private void NextStoryboard()
    {
      CurrentVisualizationItem = mVisualizationItems.Dequeue();
      try
      {
        CurrentVisualizationItem.Execute(OnVisualizationItemFinished);
      }
      catch (Exception ex)
      {
        Logger.Error("An error occurred while executing an visualization item of type '{0}'.\r\n{1}", CurrentVisualizationItem.GetType(), ex);
        OnVisualizationItemFinished();
      }
    }

    private void OnVisualizationItemFinished()
    {
      CurrentVisualizationItem = null;
    }

    public void EnqueueLazy(Func<IVisualizationItem> createFunc)
    {
      // The factory is wrapped and queued like any other item.
      mVisualizationItems.Enqueue(new LazyVisualizationItem(createFunc));
    }

    public void Enqueue(IVisualizationItem visualizationItem)
    {
      mVisualizationItems.Enqueue(visualizationItem);
    }

    public void Stop()
    {
      mIsRunning = false;
    }

    public void Start()
    {
      mIsRunning = true;
    }
  }
}
