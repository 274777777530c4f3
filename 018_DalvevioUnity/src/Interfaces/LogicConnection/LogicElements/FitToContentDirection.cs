/*
 * Axes for fitting to content: Horizontal, Vertical, or Both together.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public enum FitToContentDirection
  {
    Horizontal,
    Vertical,
    Both
  }
}
