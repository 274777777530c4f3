/*
 * Publishes focus changes through OnFocusElement, and FocusedElement reports as a bool whether an
 * element is focused.
 */
using System;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface IFocusObserver
  {
    event EventHandler<FocusEventArgs> OnFocusElement;

    bool FocusedElement { get; }
  }
}
