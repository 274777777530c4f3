using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  /// <summary>
  /// Localized text label whose text and colour can be read and set.
  /// </summary>
  public interface ILogicLabel : ILocalizedLogicElement, ILogicTextProvider, ILogicColoredElement
  {
  }
}
