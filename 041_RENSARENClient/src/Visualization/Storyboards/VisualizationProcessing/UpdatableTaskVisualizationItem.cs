using System;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
  /// <summary>
  /// Runs an updatable task (a delay, a move, a wait for a callback) on the update dispatcher and
  /// finishes when the dispatcher reports the task completed.
  /// </summary>
  public class UpdatableTaskVisualizationItem : IVisualizationItem
  {
    private readonly IUpdateDispatcher mUpdateDispatcher;
    private readonly IUpdatableTask mTask;

    public UpdatableTaskVisualizationItem(IUpdateDispatcher updateDispatcher, IUpdatableTask task)
    {
      mUpdateDispatcher = updateDispatcher;
      mTask = task;
    }

    public void Execute(Action callback)
    {
      // The dispatcher calls the task's callback once the task is completed, so a callback the
      // task already had is run first and the queue moves on afterwards.
      var taskCallback = mTask.Callback;
      mTask.Callback = () =>
      {
        if (taskCallback != null)
          taskCallback();
        callback();
      };
      mUpdateDispatcher.Schedule(mTask);
    }

    public override string ToString()
    {
      return string.Format("UpdatableTaskVisualizationItem({0})", mTask);
    }
  }
}
