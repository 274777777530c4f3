/*
 * Base contract extended by the grid, panel, input, popup, table, sprite and other element
 * interfaces. It combines a name, a validity flag and Dispose with a path, a settable connector
 * component, a child list, local position, rotation, visibility, enabled state and scale. Mouse,
 * click, drag, tooltip and enable or disable notifications are events whose delegate types are
 * declared on ALogicElement. AddDepth shifts depth by an int, GetDepthMin and GetDepthMax report
 * the extremes, and Focus takes no arguments.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicElement : INameProvider, IValidProvider, IDisposable
  {
    string Path { get; }

    ILogicConnectorComponent ConnectorComponent { get; set; }

    /// <summary>
    /// Typed as a List, so whoever holds the returned reference can add or remove entries through
    /// it.
    /// </summary>
    List<ILogicElement> Children { get; }

    Vector3 LocalPosition { get; set; }
    float Rotation { get; set; }

    bool Visible { get; set; }
    bool IsEnabled { get; set; }
    float Scale { get; set; }

    event ALogicElement.OnMouseUpEventHandler OnMouseUp;
    event ALogicElement.OnMouseDownEventHandler OnMouseDown;
    event ALogicElement.OnClickEventHandler OnClick;
    event ALogicElement.OnMouseEnterEventHandler OnMouseEnter;
    event ALogicElement.OnMouseLeaveEventHandler OnMouseLeave;
    event ALogicElement.OnMouseSelectionEventHandler OnMouseSelection;
    event ALogicElement.OnMouseDeselectionEventHandler OnMouseDeselection;
    event ALogicElement.OnDragEventHandler OnDrag;

    event ALogicElement.OnToolTipOpeningEventHandler OnToolTipOpening;
    event ALogicElement.OnToolTipClosingEventHandler OnToolTipClosing;

    event ALogicElement.OnEnabledEventHandler OnEnabled;
    event ALogicElement.OnDisabledEventHandler OnDisabled;

    void MakePixelPerfect();

    void AddDepth(int depth);
    int GetDepthMin();
    int GetDepthMax();

    void Focus();
  }
}
