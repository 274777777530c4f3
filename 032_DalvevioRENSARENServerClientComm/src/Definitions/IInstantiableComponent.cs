using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions
{
  /// <summary>
  /// A component that templates and definitions hold once and hand out as copies: each entity
  /// gets the result of Instantiate, never the template itself.
  /// </summary>
  public interface IInstantiableComponent : IComponent, IInstantiable
  {
  }
}
