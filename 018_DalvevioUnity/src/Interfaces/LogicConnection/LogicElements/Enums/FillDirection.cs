/*
 * Fill directions: two linear ones followed by three radial variants.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums
{
  public enum FillDirection
  {
    Horizontal,
    Vertical,
    Radial90,
    Radial180,
    Radial360
  }
}
