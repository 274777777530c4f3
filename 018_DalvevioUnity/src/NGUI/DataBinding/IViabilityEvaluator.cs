/*
 * Disposable holder of one item and its viability flag; covariant in T.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
  public interface IViabilityEvaluator<out T> : IDisposable
  {
    T Item { get; }
    bool IsViable { get; }
  }
}
