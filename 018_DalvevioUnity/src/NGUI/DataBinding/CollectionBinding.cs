/*
 * Mirrors an observable collection into a list of entries, one per item. Initialize subscribes to
 * add and remove events and then replays the current items through the add callback. Each entry
 * the callback returns is stored beside its item, so the remove callback later gets back that same
 * entry. Dispose unsubscribes and hands every remaining entry to the remove callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class CollectionBinding<TCollectionItem, TEntry> : IBinding
    {
        private readonly Func<TCollectionItem, TEntry> mAddFunc;
        private readonly IObservableCollection<TCollectionItem> mCollection;
        private readonly Action<TCollectionItem, TEntry> mRemoveFunc;

        /// <summary>
        /// Pairs are kept in the order they were added, and duplicate items each get their own
        /// pair.
        /// </summary>
        private readonly List<KeyValuePair<TCollectionItem, TEntry>> mEntries =
            new List<KeyValuePair<TCollectionItem, TEntry>>();

        public CollectionBinding(IObservableCollection<TCollectionItem> collection, Func<TCollectionItem, TEntry> addFunc,
            Action<TCollectionItem, TEntry> removeFunc)
        {
            mCollection = collection;
            mAddFunc = addFunc;
            mRemoveFunc = removeFunc;
        }

        public int Count { get { return mEntries.Count; } }

        public IEnumerable<TEntry> Values { get { return mEntries.Select(e => e.Value); } }

        public void Dispose()
        {
            // Unsubscribing first stops collection events from changing mEntries while the loop
            // below walks it.
            mCollection.ItemAdded -= ItemAdded;
            mCollection.ItemRemoved -= ItemRemoved;

            foreach (var kvp in mEntries)
            {
                mRemoveFunc(kvp.Key, kvp.Value);
            }
            mEntries.Clear();
        }

        public void Initialize()
        {
            mCollection.ItemAdded += ItemAdded;
            mCollection.ItemRemoved += ItemRemoved;

            foreach (var item in mCollection)
            {
                ItemAdded(item);
            }
        }

        private void ItemRemoved(TCollectionItem item)
        {
            // Matches by Equals and takes the first pair, so with duplicate items each removal
            // event drops the oldest matching entry.
            var index = mEntries.FindIndex(m => m.Key.Equals(item));
            var removedItem = mEntries[index];

            mRemoveFunc(item, removedItem.Value);
            mEntries.RemoveAt(index);
        }

        private void ItemAdded(TCollectionItem item)
        {
            // The add callback runs once per item, and its result is what the remove callback
            // receives later.
            mEntries.Add(new KeyValuePair<TCollectionItem, TEntry>(item, mAddFunc(item)));
        }
    }
}
