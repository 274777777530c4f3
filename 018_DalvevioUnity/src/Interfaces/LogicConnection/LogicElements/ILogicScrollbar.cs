/*
 * Scrollbar around an NGUI UIScrollBar with value, bar size, alpha, and background and foreground
 * strings with their colors. OnScrollBarChange passes a float, OnDragFinished takes no arguments,
 * and MoveScrollbarDelayed takes a value.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicScrollbar : ILogicElement
  {
    string Background { get; set; }
    string Foreground { get; set; }
    float Value { get; set; }
    float BarSize { get; set; }
    float Alpha { get; set; }
    Color BackgroundColor { get; set; }
    Color ForegroundColor { get; set; }
    UIScrollBar NGUIElement { get; }

    event Action<float> OnScrollBarChange;
    event Action OnDragFinished;

    void MoveScrollbarDelayed(float value);
  }
}
