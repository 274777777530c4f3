/*
 * Element holding a Unity Texture with a view rect, saturation, tint and a transparency flag, plus
 * a color from ILogicColoredElement.
 */
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicSimpleTexture : ILogicElement, ILogicColoredElement
  {
    bool Transparency { get; set; }
    Texture Texture { get; set; }
    Rect TextureView { get; set; }
    float Saturation { get; set; }
    Color Tinting { get; set; }
  }
}
