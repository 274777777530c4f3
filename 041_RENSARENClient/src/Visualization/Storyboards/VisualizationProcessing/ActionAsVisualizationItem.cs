/*
 * Adapts a plain Action into an item that finishes synchronously: it runs the action, then calls
 * the callback at once. If the action throws, the callback is skipped and the exception reaches
 * the caller.
 */
using System;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
  public class ActionAsVisualizationItem : IVisualizationItem
  {
    private readonly Action mAction;

    public ActionAsVisualizationItem(Action action)
    {
      mAction = action;
    }

    public void Execute(Action callback)
    {
      mAction();
      callback();
    }

    public override string ToString()
    {
      return string.Format("ActionAsVisualizationItem({0}.{1})", mAction.Target, mAction.Method);
    }
  }
}
