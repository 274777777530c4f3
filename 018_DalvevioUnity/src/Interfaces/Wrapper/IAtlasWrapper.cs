/*
 * Exposes a wrapped atlas as a plain MonoBehaviour.
 */
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.Wrapper
{
  public interface IAtlasWrapper
  {
    MonoBehaviour WrappedAtlas { get; }
  }
}
