/*
 * Localized radio button with a boolean Value, checkmark and background strings with their colors,
 * a read-only size and a text color. InvokeOnValueChanged(bool) pairs with OnValueChanged. In an
 * implementation, one public Text property satisfies both this interface's own Text and the
 * inherited ILogicTextProvider.Text.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicRadioButton : ILocalizedLogicElement, ILogicTextProvider
  {
    bool Value { get; set; }
    string Text { get; set; }
    string Checkmark { get; set; }
    string Background { get; set; }
    Color CheckmarkColor { get; set; }
    Color BackgroundColor { get; set; }
    Vector2 Size { get; }
    event EventHandler<ValueChangedEventArgs<bool>> OnValueChanged;

    void InvokeOnValueChanged(bool value);

    Color TextColor { get; set; }
  }
}
