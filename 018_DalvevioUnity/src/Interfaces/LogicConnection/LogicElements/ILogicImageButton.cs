/*
 * Localized text button whose background has separate normal, hover and pressed string names plus
 * a background color. It has a text color, and its TextChanged event carries
 * ValueChangedEventArgs<string>.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicImageButton : ILocalizedLogicElement, ILogicTextProvider
  {
    string Background { get; set; }
    string BackgroundHover { get; set; }
    string BackgroundPressed { get; set; }
    Color BackgroundColor { get; set; }

    event EventHandler<ValueChangedEventArgs<string>> TextChanged;
    Color TextColor { get; set; }
  }
}
