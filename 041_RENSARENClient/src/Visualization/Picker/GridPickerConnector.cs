/*
 * Turns default-action mouse clicks into picks for GridPickerLogic. A click that hits the NGUI
 * layer through the UI camera is dropped. Otherwise a ray from the world camera is tested against
 * the grid and pickable layers, and the resulting point is passed to the logic together with the
 * hit object's controller, if it has one.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using RENSAREN.UnityCommons.Utilities.LogicConnection;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using UnityEngine;
using RENSAREN.Client.Interfaces.Visualization.Picker;

namespace RENSAREN.Client.Visualization.Picker
{
  public class GridPickerConnector : ABaseUnityConnector<GridPickerLogic>, IGridPickerConnector
  {
    private readonly UnityEngine.Camera mCamera;
    private readonly UnityEngine.Camera mNGUICamera;

    public GridPickerConnector(UnityEngine.Camera camera, UnityEngine.Camera nguiCamera)
    {
      mCamera = camera;
      mNGUICamera = nguiCamera;
    }

    public void HandleMouseClick(object sender, MouseActionEventArgs e)
    {
      Vector2D mousePosition = e.Position;
      // The 2D screen position becomes a screen point with z = 0.
      var ray = new Vector3(mousePosition.X, mousePosition.Y);
      // Checking UI hits first keeps clicks on interface widgets from also selecting something in
      // the world.
      if (Physics.Raycast(mNGUICamera.ScreenPointToRay(ray), float.PositiveInfinity, 1 << LayerMask.NameToLayer("NGUI")))
        return;
      RaycastHit hit;
      if (Physics.Raycast(mCamera.ScreenPointToRay(ray), out hit, float.PositiveInfinity, SelectableLayers))
      {
        IComponentController logic = ResolveLogic(hit);
        // When an entity was hit, its transform position replaces the exact hit point, so the
        // computed cell is the entity's own cell rather than wherever the ray struck its mesh.
        var intersectPoint = (logic == null) ? hit.point : hit.collider.transform.position;
        Logic.AssertMouseClick(intersectPoint, ResolveLogic(hit));
      }
    }

    private static IComponentController ResolveLogic(RaycastHit raycastHit)
    {
      UnityComponent unityComponent = raycastHit.collider.GetComponent<UnityComponent>();
      // Unity's bool conversion is false when the component is missing or destroyed, which yields
      // null and so means a cell pick.
      return unityComponent ? unityComponent.Controller : null;
    }

    private static int SelectableLayers
    {
      // `<<` binds tighter than `|`. If "Grid Plane" were layer 8 and "Pickable" layer 9, the mask
      // would be 256 | 512 = 768.
      get { return 1 << LayerMask.NameToLayer("Grid Plane") | 1 << LayerMask.NameToLayer("Pickable"); }
    }
  }
}
