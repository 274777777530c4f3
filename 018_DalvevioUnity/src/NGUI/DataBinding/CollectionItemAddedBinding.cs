/*
 * Calls an action with every item the collection reports as added while initialized. The private
 * method is subscribed as a method group, and equal target and method make the -= in Dispose
 * remove it.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class CollectionItemAddedBinding<T> : IBinding
    {
        private readonly IObservableCollection<T> mCollection;
        private readonly Action<T> mAction;

        public CollectionItemAddedBinding(IObservableCollection<T> collection, Action<T> action)
        {
            mCollection = collection;
            mAction = action;
        }

        public void Dispose()
        {
            mCollection.ItemAdded -= OnItemAdded;
        }

        public void Initialize()
        {
            mCollection.ItemAdded += OnItemAdded;
        }

        private void OnItemAdded(T value)
        {
            mAction(value);
        }
    }
}
