using System;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
  using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
  /// <summary>
  /// Shows a freshly spawned core or champion; the entity factory creates every figure hidden.
  /// </summary>
  public class SpawnAgentVisualizationItem : IVisualizationItem
  {
    private readonly IVisualEntity mEntity;

    public SpawnAgentVisualizationItem(IVisualEntity entity)
    {
      mEntity = entity;
    }

    public void Execute(Action callback)
    {
      mEntity.Visible = true;
      callback();
    }
  }
}
