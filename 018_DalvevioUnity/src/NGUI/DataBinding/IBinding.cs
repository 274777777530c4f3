/*
 * Disposable binding with a parameterless Initialize step.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
  public interface IBinding : IDisposable
  {
    void Initialize();
  }
}
