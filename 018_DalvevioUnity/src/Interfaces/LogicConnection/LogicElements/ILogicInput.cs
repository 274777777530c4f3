/*
 * Text input with a selection flag and a character limit. InvokeOnTextChanged takes the old and
 * new values and InvokeOnTextSubmitted the submitted value, matching the TextChanged and
 * TextSubmitted events.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicInput : ILogicElement
  {
    string Text { get; set; }

    bool Selected { get; set; }

    event EventHandler<TextChangedEventArgs> TextChanged;
    event EventHandler<TextSubmittedEventArgs> TextSubmitted;

    int CharacterLimit { get; set; }

    void InvokeOnTextChanged(string oldValue, string newValue);
    void InvokeOnTextSubmitted(string value);
  }
}
