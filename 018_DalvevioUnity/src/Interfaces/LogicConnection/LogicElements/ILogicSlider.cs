/*
 * Slider with a float Value and a step count, where background, foreground and thumb are each a
 * string with its own color. InvokeOnValueChanged(float) pairs with OnValueChanged, which carries
 * ValueChangedEventArgs<float>.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicSlider : ILogicElement
  {
    void InvokeOnValueChanged(float value);

    float Value { get; set; }
    int NumberOfSteps { get; set; }
    string Background { get; set; }
    string Foreground { get; set; }
    string Thumb { get; set; }
    Color BackgroundColor { get; set; }
    Color ForegroundColor { get; set; }
    Color ThumbColor { get; set; }

    event EventHandler<ValueChangedEventArgs<float>> OnValueChanged;
  }
}
