/*
 * Colored element with a sprite name and a float fill amount.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicSpriteBase : ILogicElement, ILogicColoredElement
  {
    string SpriteName { get; set; }
    float FillAmount { get; set; }
  }
}
