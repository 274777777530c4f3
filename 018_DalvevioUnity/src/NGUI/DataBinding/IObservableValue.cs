/*
 * Read-only value with a ValueChanged event; covariant in T.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
  public interface IObservableValue<out T>
  {
    T Value { get; }
    event Action<T> ValueChanged;
  }
}
