/*
 * Localized checkbox holding a boolean Value, label text, and checkmark and background strings
 * with their own colors. Its size is read-only and its parent is settable.
 * InvokeOnValueChanged(bool) pairs with the OnValueChanged event, which carries
 * ValueChangedEventArgs<bool>.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicCheckbox : ILocalizedLogicElement
  {
    bool Value { get; set; }
    string Text { get; set; }
    string Checkmark { get; set; }
    string Background { get; set; }
    Color CheckmarkColor { get; set; }
    Color BackgroundColor { get; set; }
    Vector2 Size { get; }
    event EventHandler<ValueChangedEventArgs<bool>> OnValueChanged;
    ILogicElement Parent { get; set; }

    void InvokeOnValueChanged(bool value);
  }
}
