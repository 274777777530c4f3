/*
 * Named, validity-checked element with a readable and writable color.
 */
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicColoredElement : IValidProvider, INameProvider
  {
    Color Color { get; set; }
  }
}
