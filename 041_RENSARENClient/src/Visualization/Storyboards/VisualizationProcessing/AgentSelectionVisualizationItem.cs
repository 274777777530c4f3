using System;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
  using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
  using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
  /// <summary>
  /// Makes the agent the active one: the agent before it is marked inactive, the new one active,
  /// and the selection is told whether the local player controls it.
  /// </summary>
  public class AgentSelectionVisualizationItem : IVisualizationItem
  {
    private readonly IScene mScene;
    private readonly IVisualEntity mAgent;

    public AgentSelectionVisualizationItem(IScene scene, IVisualEntity agent)
    {
      mScene = scene;
      mAgent = agent;
    }

    public void Execute(Action callback)
    {
      var previous = mScene.Selection.ActiveEntity;
      if (previous != null && previous != mAgent)
        previous.SetActive(false);

      mAgent.SetActive(true);
      mScene.Selection.SetActiveAgent(mAgent, mScene.IsEntityControlledByPlayer(mAgent));
      callback();
    }
  }
}
