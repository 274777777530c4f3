/*
 * Keeps one UI element for each item of an observable collection and tears it down when the item
 * leaves. Initialize subscribes to ItemAdded and ItemRemoved, then builds elements for the items
 * already present. Dispose unsubscribes and hands every stored element to DisposeUiElement.
 * Subclasses supply CreateUiElement and DisposeUiElement. The parameter passed to creation is
 * picked from the parameter sequence by the number of entries kept so far.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public abstract class ATemplatedCollectionBinding<TCollection, TUserInterfaceClass, TParameter> : IBinding
    {
        private readonly IObservableCollection<TCollection> mCollection;
        private readonly IEnumerable<TParameter> mParameters;

        /// <summary>
        /// Holds only items whose created element was not the default value, in creation order.
        /// Removal searches this list, so an item that got no element is never passed to
        /// DisposeUiElement.
        /// </summary>
        protected readonly List<Entry> mEntries = new List<Entry>();

        protected class Entry
        {
            private readonly TCollection mData;
            private readonly TUserInterfaceClass mUi;

            public Entry(TCollection data, TUserInterfaceClass ui)
            {
                mData = data;
                mUi = ui;
            }

            public TCollection Data
            {
                get { return mData; }
            }
            public TUserInterfaceClass Ui
            {
                get { return mUi; }
            }
        }

        public ATemplatedCollectionBinding(IObservableCollection<TCollection> collection, IEnumerable<TParameter> parameters)
        {
            mCollection = collection;
            mParameters = parameters;
        }

        public void Dispose()
        {
            // Unsubscribing first keeps collection events from adding or removing entries while
            // the list is being torn down.
            mCollection.ItemAdded -= OnItemAdded;
            mCollection.ItemRemoved -= OnItemRemoved;

            foreach (var entry in mEntries)
            {
                DisposeUiElement(entry.Data, entry.Ui);
            }
            mEntries.Clear();
        }

        public virtual void Initialize()
        {
            mCollection.ItemAdded += OnItemAdded;
            mCollection.ItemRemoved += OnItemRemoved;

            foreach (var item in mCollection)
            {
                Add(item);
            }
        }

        protected abstract TUserInterfaceClass CreateUiElement(TCollection data, TParameter parameter);
        protected abstract void DisposeUiElement(TCollection data, TUserInterfaceClass ui);

        protected virtual void Add(TCollection data)
        {
            // The parameter index is the count of stored entries, not the item's position in the
            // collection. With three entries stored, the next element gets the fourth parameter,
            // or default(TParameter) once the sequence runs out.
            var entryIndex = mEntries.Count;
            var ui = CreateUiElement(data, mParameters.ElementAtOrDefault(entryIndex));
            // A default result, such as null, means the subclass declined to create an element, so
            // no entry is kept.
            if (!Equals(ui, default(TUserInterfaceClass)))
            {
                mEntries.Add(new Entry(data, ui));
            }
        }

        protected virtual void OnItemRemoved(TCollection data)
        {
            // Matches reference types by reference, so an equal but distinct object does not remove
            // the entry; value types match by value.
            var byValue = typeof(TCollection).IsValueType;
            var entryIndex = mEntries.FindIndex(e => byValue
                ? EqualityComparer<TCollection>.Default.Equals(e.Data, data)
                : ReferenceEquals(e.Data, data));
            if (entryIndex != -1)
            {
                var entry = mEntries[entryIndex];
                mEntries.RemoveAt(entryIndex);
                DisposeUiElement(entry.Data, entry.Ui);
            }
        }

        protected virtual void OnItemAdded(TCollection entry)
        {
            Add(entry);
        }
    }
}
