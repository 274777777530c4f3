using System;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
  using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
  /// <summary>
  /// Marks the active agent inactive at the end of its turn; the selection keeps it until the
  /// next agent is selected.
  /// </summary>
  public class AgentDeselectionVisualizationItem : IVisualizationItem
  {
    private readonly IScene mScene;

    public AgentDeselectionVisualizationItem(IScene scene)
    {
      mScene = scene;
    }

    public void Execute(Action callback)
    {
      var active = mScene.Selection.ActiveEntity;
      if (active != null)
        active.SetActive(false);
      callback();
    }
  }
}
