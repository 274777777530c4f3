using System;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
  using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
  /// <summary>
  /// Hands the entity the actions it has left, at the point of the storyboard where the change
  /// becomes visible.
  /// </summary>
  public class UpdateActionScopeVisualizationItem : IVisualizationItem
  {
    private readonly IVisualEntity mEntity;
    private readonly ActionScope mActionScope;

    public UpdateActionScopeVisualizationItem(IVisualEntity entity, ActionScope actionScope)
    {
      mEntity = entity;
      mActionScope = actionScope;
    }

    public void Execute(Action callback)
    {
      mEntity.SetActionScope(mActionScope);
      callback();
    }
  }
}
