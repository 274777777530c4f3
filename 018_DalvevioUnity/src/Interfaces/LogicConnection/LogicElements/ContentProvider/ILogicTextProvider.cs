/*
 * Adds a readable and writable text to a named, validity-checked element.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider
{
  public interface ILogicTextProvider : IValidProvider, INameProvider
  {
    string Text { get; set; }
  }
}
