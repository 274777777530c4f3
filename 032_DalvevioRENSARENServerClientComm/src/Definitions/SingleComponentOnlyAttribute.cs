using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions
{
  /// <summary>
  /// Marks a behaviour that adds a component to its object: at most one of it belongs on one
  /// object, since the object gets only one component of that type.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, Inherited = false)]
  public sealed class SingleComponentOnlyAttribute : Attribute
  {
  }
}
