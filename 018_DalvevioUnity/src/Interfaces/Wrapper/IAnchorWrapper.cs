/*
 * Disposable wrapper over an anchor's GameObject, with an IsEmpty check.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.Wrapper
{
  public interface IAnchorWrapper : IDisposable
  {
    GameObject GameObject { get; }

    bool IsEmpty();
  }
}
