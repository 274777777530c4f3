/*
 * Logic element that also exposes its Unity Bounds; ILogicDraggableCamera.SetViewportBounds takes
 * two of these.
 */
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicGameObject : ILogicElement
  {
    Bounds Bounds { get; }
  }
}
