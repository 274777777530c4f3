/*
 * Gives each item of an observable collection its own child BindingRepository plus a piece of
 * caller data. When an item arrives, the add callback fills a fresh repository and returns the
 * data; the repository is then initialized and both are stored against the item. When an item
 * leaves, its repository is disposed and the stored data goes to the remove callback. Initialize
 * subscribes and then replays the current items; Dispose unsubscribes and then tears down each
 * item still in the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class HierarchicalCollectionBinding<TValue, TCustomData> : IBinding
    {
        private readonly List<KeyValuePair<TValue, BindingRepository>> mBindingRepositories =
            new List<KeyValuePair<TValue, BindingRepository>>();

        /// <summary>
        /// Runs alongside mBindingRepositories, one pair per tracked item, and is readable from
        /// within the assembly.
        /// </summary>
        internal readonly List<KeyValuePair<TValue, TCustomData>> CustomData =
            new List<KeyValuePair<TValue, TCustomData>>();

        private readonly IObservableCollection<TValue> mCollection;
        private readonly Func<TValue, BindingRepository, TCustomData> mOnItemAdded;
        private readonly Action<TValue, TCustomData> mOnItemRemoved;

        public HierarchicalCollectionBinding(IObservableCollection<TValue> collection,
            Func<TValue, BindingRepository, TCustomData> onItemAdded, Action<TValue, TCustomData> onItemRemoved)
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

        private void OnItemAdded(TValue newItem)
        {
            var repo = new BindingRepository();

            // The callback fills the repository before Initialize, so every binding it registers
            // starts at the same time.
            var newValue = mOnItemAdded(newItem, repo);
            repo.Initialize();

            mBindingRepositories.Add(new KeyValuePair<TValue, BindingRepository>(newItem, repo));
            CustomData.Add(new KeyValuePair<TValue, TCustomData>(newItem, newValue));
        }

        private void OnItemRemoved(TValue removedItem)
        {
            // If no pair matches, FirstOrDefault gives a default pair with a null repository; no
            // stored pair has a null repository, so Remove returns false and an unknown item is
            // ignored.
            var item = mBindingRepositories.FirstOrDefault(p => p.Key.Equals(removedItem));
            if (mBindingRepositories.Remove(item))
            {
                item.Value.Dispose();
                var customData = CustomData.FirstOrDefault(p => p.Key.Equals(removedItem));
                // The remove callback runs only when matching data was found and removed, and it
                // gets the data the add callback returned.
                if (CustomData.Remove(customData))
                {
                    mOnItemRemoved(removedItem, customData.Value);
                }
            }
        }

        /// <summary>
        /// Walks the collection's current contents and matches each item against the tracked lists.
        /// </summary>
        private void DestroyLeftOverBindings()
        {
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
