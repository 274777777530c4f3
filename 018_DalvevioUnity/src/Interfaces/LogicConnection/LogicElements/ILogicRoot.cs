using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  /// <summary>
  /// Root of the UI: owns the camera and the anchors, creates and destroys panels, and tracks
  /// focus.
  /// </summary>
  public interface ILogicRoot : IDisposable, IFocusObserver
  {
    /// <summary>
    /// Parents the interface panel under the given anchor.
    /// </summary>
    void AttachPanelToAnchor(IUserInterfaceBase userInterface, IAnchorWrapper anchor);
    void Destroy(IUserInterfaceBase userInterface);

    /// <summary>
    /// Keeps the root alive across scene loads.
    /// </summary>
    void SetDontDestroyOnLoad();

    Camera Camera { get; }

    /// <summary>
    /// Anchors to a side of widgetContainer, shifted by a relative offset and an absolute offset.
    /// </summary>
    IAnchorWrapper CreateAnchor(UIAnchor.Side side, Vector2 relativeOffset,
      UIWidget widgetContainer, Vector2 absoluteOffset);

    /// <summary>
    /// Anchors to a side of the screen, shifted by a relative offset only.
    /// </summary>
    IAnchorWrapper CreateAnchor(UIAnchor.Side side, Vector2 relativeOffset);

    /// <summary>
    /// Anchors to a side of the screen, shifted by a relative offset and an absolute offset.
    /// </summary>
    IAnchorWrapper CreateAnchor(string anchorName, UIAnchor.Side side, Vector2 relativeOffset,
      Vector2 absoluteOffset);

    IAnchorWrapper CreateAnchor(string anchorName, UIAnchor.Side side, Vector2 relativeOffset,
      Vector2 absoluteOffset, UIWidget widgetContainer);

    /// <summary>
    /// Same as the overload without zOffset, plus a depth offset.
    /// </summary>
    IAnchorWrapper CreateAnchor(string anchorName, UIAnchor.Side side, Vector2 relativeOffset,
      Vector2 absoluteOffset, UIWidget widgetContainer, float zOffset);

    /// <summary>
    /// Follows a scene object as seen through gameCamera, shifted by the given offset.
    /// </summary>
    IAnchorWrapper CreateGameObjectAnchor(GameObject target, Camera gameCamera,
      Vector3 offset, float anchorZOffset);

    void Enable();
    void Disable();
    void DestroyAnchor(IAnchorWrapper anchorWrapper);
  }
}
