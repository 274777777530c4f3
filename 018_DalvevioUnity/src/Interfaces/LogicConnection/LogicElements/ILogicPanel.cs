/*
 * Panel with a static-widget flag, a clipping mode, a Vector4 clip range, Vector2 clip softness,
 * depth and alpha. InitializeDraggable takes a target element, and DraggablePanel is read-only.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicPanel : ILogicElement
  {
    bool StaticWidgets { get; set; }

    Clipping Clipping { get; set; }

    Vector4 ClipRange { get; set; }
    Vector2 ClipSoftness { get; set; }

    ILogicDraggablePanel DraggablePanel { get; }

    int Depth { get; set; }
    float Alpha { get; set; }

    void InitializeDraggable(ILogicElement target);
  }
}
