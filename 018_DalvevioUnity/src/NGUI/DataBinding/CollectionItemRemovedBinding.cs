/*
 * Calls an action with every item the collection reports as removed while initialized. The private
 * method is subscribed as a method group, and equal target and method make the -= in Dispose
 * remove it.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class CollectionItemRemovedBinding<T> : IBinding
    {
        private readonly IObservableCollection<T> mCollection;
        private readonly Action<T> mAction;

        public CollectionItemRemovedBinding(IObservableCollection<T> collection, Action<T> action)
        {
            mCollection = collection;
            mAction = action;
        }

        public void Dispose()
        {
            mCollection.ItemRemoved -= OnItemRemoved;
        }

        public void Initialize()
        {
            mCollection.ItemRemoved += OnItemRemoved;
        }

        private void OnItemRemoved(T value)
        {
            mAction(value);
        }
    }
}
