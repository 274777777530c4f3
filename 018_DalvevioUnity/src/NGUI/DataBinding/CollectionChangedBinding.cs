/*
 * Forwards each add or remove on an observable collection to one callback, passing the whole
 * collection rather than the changed item; the callback runs only between Initialize and Dispose.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class CollectionChangedBinding<T> : IBinding
    {
        private readonly IObservableCollection<T> mCollection;
        private readonly Action<IObservableCollection<T>> mCallback;

        public CollectionChangedBinding(IObservableCollection<T> collection, Action<IObservableCollection<T>> callback)
        {
            mCollection = collection;
            mCallback = callback;
        }

        public void Dispose()
        {
            mCollection.ItemAdded -= OnCollectionChanged;
            mCollection.ItemRemoved -= OnCollectionChanged;
        }

        public void Initialize()
        {

            // Each call attaches again, so calling it twice makes every change call back twice.
            mCollection.ItemAdded += OnCollectionChanged;
            mCollection.ItemRemoved += OnCollectionChanged;
        }

        private void OnCollectionChanged(T value)
        {
            mCallback(mCollection);
        }
    }
}
