/*
 * Gives each item of an observable collection its own child BindingRepository, filled by the add
 * callback and initialized right after. Initialize subscribes to add and remove events and then
 * replays the current items. Removing an item disposes its repository before the remove callback
 * runs. Dispose unsubscribes and then tears down each item still in the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class HierarchicalCollectionBinding<T> : IBinding
    {
        private readonly List<KeyValuePair<T, BindingRepository>> mBindingRepositories =
            new List<KeyValuePair<T, BindingRepository>>();

        private readonly IObservableCollection<T> mCollection;
        private readonly Action<T, BindingRepository> mOnItemAdded;
        private readonly Action<T> mOnItemRemoved;

        public HierarchicalCollectionBinding(IObservableCollection<T> collection, Action<T, BindingRepository> onItemAdded,
            Action<T> onItemRemoved)
        {
            mCollection = collection;
            mOnItemAdded = onItemAdded;
            mOnItemRemoved = onItemRemoved;
        }

        public void Dispose()
        {
            mCollection.ItemAdded -= OnItemAdded;
            mCollection.ItemRemoved -= OnItemRemoved;
            DestroyLeftOverBindings();
        }

        public void Initialize()
        {
            mCollection.ItemAdded += OnItemAdded;
            mCollection.ItemRemoved += OnItemRemoved;
            CreateExistingBindings();
        }

        private void OnItemAdded(T newItem)
        {
            var repo = new BindingRepository();

            mOnItemAdded(newItem, repo);
            // Initializing after the callback means the bindings it registered into repo all start
            // together.
            repo.Initialize();

            mBindingRepositories.Add(new KeyValuePair<T, BindingRepository>(newItem, repo));
        }

        private void OnItemRemoved(T removedItem)
        {
            // When nothing matches, FirstOrDefault returns a default pair whose repository is
            // null; Remove cannot find that in the list, so the item is skipped and the callback
            // never runs.
            var item = mBindingRepositories.FirstOrDefault(p => p.Key.Equals(removedItem));
            if (mBindingRepositories.Remove(item))
            {
                item.Value.Dispose();
                mOnItemRemoved(removedItem);
            }
        }

        private void DestroyLeftOverBindings()
        {
            // Teardown follows the collection's current items, with each one looked up in
            // mBindingRepositories.
            foreach (var i in mCollection)
            {
                OnItemRemoved(i);
            }
        }

        private void CreateExistingBindings()
        {
            foreach (var i in mCollection)
            {
                OnItemAdded(i);
            }
        }
    }
}
