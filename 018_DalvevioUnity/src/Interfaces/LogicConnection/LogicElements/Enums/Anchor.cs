/*
 * Nine points: the eight edge points run clockwise from BottomLeft (0) to Bottom (7), and Center
 * is 8.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums
{
  public enum Anchor
  {
    BottomLeft,
    Left,
    TopLeft,
    Top,
    TopRight,
    Right,
    BottomRight,
    Bottom,
    Center
  }
}
