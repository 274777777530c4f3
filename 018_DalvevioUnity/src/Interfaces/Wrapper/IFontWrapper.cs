/*
 * Exposes a wrapped font as a MonoBehaviour, plus its float size.
 */
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.Wrapper
{
  public interface IFontWrapper
  {
    MonoBehaviour WrappedFont { get; }
    float Size { get; }
  }
}
