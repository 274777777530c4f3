/*
 * Read-only validity flag, inherited by the element and provider interfaces.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface IValidProvider
  {
    bool IsValid { get; }
  }
}
