/*
 * Read-only name, inherited by the element and provider interfaces.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface INameProvider
  {
    string Name { get; }
  }
}
