/*
 * Auto (0), Above or Below; the type of the popup list and popup menu positions.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums
{
  public enum Position
  {
    Auto,
    Above,
    Below,
  }
}
