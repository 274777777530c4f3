using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
  /// <summary>
  /// Starts all its items at once and calls back when the last of them has finished; nested in
  /// another queue it plays as one step.
  /// </summary>
  public class ParallelVisualizationQueue : IVisualizationQueue, IVisualizationItem
  {
    private readonly List<IVisualizationItem> mVisualizationItems = new List<IVisualizationItem>();

    public IVisualizationQueue Enqueue(IVisualizationItem item)
    {
      mVisualizationItems.Add(item);
      return this;
    }

    public void Execute(Action callback)
    {
      var items = mVisualizationItems.ToArray();
      // An empty queue ends at once, so executing it with no items still calls the callback.
      if (items.Length == 0)
      {
        if (callback != null)
          callback();
        return;
      }

      var running = items.Length;
      Action itemFinished = () =>
      {
        running--;
        if (running == 0 && callback != null)
          callback();
      };

      foreach (var item in items)
      {
        var finished = false;
        Action finishOnce = () =>
        {
          // An item that calls back twice must not finish the queue early.
          if (finished)
            return;
          finished = true;
          itemFinished();
        };
        try
        {
          item.Execute(finishOnce);
        }
        catch (Exception ex)
        {
          Logger.Error("An error occurred while executing an visualization item of type '{0}'.\r\n{1}", item.GetType(), ex);
          // Failed items count as finished so the callback is still reached.
          finishOnce();
        }
      }
    }
  }
}
