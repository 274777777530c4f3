/*
 * Interprets picks reported by the connector: it maps the hit point to a grid cell, ignores points
 * off the grid, and otherwise selects either the hit entity or the cell through the scene's
 * selection. The constructor subscribes the connector's click handler to the input's default
 * action, and Dispose removes that subscription.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Utilities.LogicConnection;
using System;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using UnityEngine;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Visualization.Picker
{
  using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
  using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
  public class GridPickerLogic : ABaseUnityLogic<IGridPickerConnector>, IDisposable
  {
    private readonly IScene mScene;
    private readonly IInputMapping mInput;
    private readonly IMapRepresentation mMapRepresentation;

    public GridPickerLogic(
      IScene scene,
      IInputMapping input,
      IGridPickerConnector connector,
      IMapRepresentation mapRepresentation)
      : base(connector)
    {
      mScene = scene;
      mInput = input;
      mMapRepresentation = mapRepresentation;

      mInput.OnDefaultAction += connector.HandleMouseClick;
    }

    public void AssertMouseClick(Vector3 intersectionPoint, IComponentController logic)
    {
      // Only x and z are used, because the grid lies on the horizontal plane. For example, the
      // point (3.5, 0, 7.2) is looked up as (3.5, 7.2).
      IntVector2D gridPosition = mMapRepresentation.GetCellCoordinates(new Vector2D(intersectionPoint.x, intersectionPoint.z));
      // The on-grid check runs before the entity check, so an entity standing outside the grid
      // cannot be selected.
      if (!mMapRepresentation.GameGrid.IsPositionOnGrid(gridPosition))
        return;

      if (logic != null)
      {
        IVisualEntity visualEntity = logic as IVisualEntity;
        if (visualEntity != null)
          mScene.Selection.SelectAgent(visualEntity);
        else
        {
          // A controller that is not a visual entity leaves the selection unchanged.
          Logger.Warning("Pick on unknown logic type occured: {0}", logic.GetType());
        }
      }
      else
      {
        // A null controller means the ray hit the ground plane or an object without a controller.
        mScene.Selection.SelectCell(gridPosition);
      }
    }

    public void Dispose()
    {
      // Unsubscribing must read Connector before it is nulled on the next line.
      mInput.OnDefaultAction -= Connector.HandleMouseClick;
      Connector = null;
    }
  }
}
