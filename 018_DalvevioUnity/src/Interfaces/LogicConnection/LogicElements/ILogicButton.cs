/*
 * Localized button: text comes from ILogicTextProvider, the background is a string with its own
 * color, and there is a size. Normal, hover, pressed and disabled states each have their own
 * color, and there is a text color.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicButton : ILocalizedLogicElement, ILogicTextProvider
  {
    string Background { get; set; }
    Color BackgroundColor { get; set; }
    Vector2 Size { get; set; }
    Color NormalColor { get; set; }
    Color HoverColor { get; set; }
    Color PressedColor { get; set; }
    Color DisabledColor { get; set; }
    Color TextColor { get; set; }
  }
}
