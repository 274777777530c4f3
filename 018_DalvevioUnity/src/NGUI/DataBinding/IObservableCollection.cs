/*
 * Disposable ICollection that raises ItemAdded, ItemRemoved and CollectionUpdated. Its underlying
 * Collection can only be assigned, never read through this interface.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Unity.NGUI.DataBinding
{
  public interface IObservableCollection<T> : ICollection<T>, IDisposable
  {
    event Action<T> ItemAdded;
    event Action<T> ItemRemoved;
    event Action CollectionUpdated;
    ICollection<T> Collection { set; }
  }
}
