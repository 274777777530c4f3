/*
 * Presents the part of a source observable collection whose items currently pass a viability
 * check. For each source item it creates an evaluator from the factory and stores it. Enumeration,
 * Count, Contains and CopyTo read only the items whose evaluator reports viable. Evaluators call
 * back ItemBecameViable and ItemBecameUnviable, which raise this collection's ItemAdded or
 * ItemRemoved followed by CollectionUpdated. Add, Remove and Clear go straight to the source, and
 * the filtered events follow from the source's own events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class FilteredObservableCollection<T> : IObservableCollection<T>, IViabilityObserver<T>
    {
        private Action<T> mItemAddedDelegate;
        private Action<T> mItemRemovedDelegate;
        private Action mCollectionUpdatedDelegate;
        private readonly IObservableCollection<T> mObservableCollection;

        private readonly IViabilityEvaluationFactory<T> mViabilityEvaluationFactory;
        /// <summary>
        /// Holds one evaluator per source item, in the order the source reported them. This list,
        /// not the source, backs every read of the filtered view.
        /// </summary>
        private readonly ICollection<IViabilityEvaluator<T>> mObservedItems = new List<IViabilityEvaluator<T>>();

        public FilteredObservableCollection(IObservableCollection<T> observableCollection, IViabilityEvaluationFactory<T> viabilityEvaluationFactory)
        {
            mObservableCollection = observableCollection;
            mViabilityEvaluationFactory = viabilityEvaluationFactory;

            mObservableCollection.ItemAdded += HandleItemAdded;
            mObservableCollection.ItemRemoved += HandleItemRemoved;

            // Runs the add handler over the items already in the source, so they get evaluators
            // once the subscriptions are in place.
            mObservableCollection.Apply(HandleItemAdded);
        }

        #region IObservableCollection

        public event Action<T> ItemAdded
        {
            add { mItemAddedDelegate += value; }
            remove { mItemAddedDelegate -= value; }
        }
        public event Action<T> ItemRemoved
        {
            add { mItemRemovedDelegate += value; }
            remove { mItemRemovedDelegate -= value; }
        }
        public event Action CollectionUpdated
        {
            add { mCollectionUpdatedDelegate += value; }
            remove { mCollectionUpdatedDelegate -= value; }
        }

        #endregion

        #region IEnumerable<T>

        public IEnumerator<T> GetEnumerator()
        {
            return ViableItems.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region ICollection<T>

        public void Add(T item)
        {
            mObservableCollection.Add(item);
        }

        public bool Remove(T item)
        {
            return mObservableCollection.Remove(item);
        }

        #endregion

        #region IViabilityObserver<T>

        public void ItemBecameViable(T item)
        {
            if (mItemAddedDelegate != null)
            {
                mItemAddedDelegate(item);
            }
            if (mCollectionUpdatedDelegate != null)
            {
                mCollectionUpdatedDelegate();
            }
        }
        public void ItemBecameUnviable(T item)
        {
            if (mItemRemovedDelegate != null)
            {
                mItemRemovedDelegate(item);
            }
            if (mCollectionUpdatedDelegate != null)
            {
                mCollectionUpdatedDelegate();
            }
        }
        private void HandleItemAdded(T item)
        {
            // The evaluator may report the item through ItemBecameViable while it is being
            // created. MultipleViabilityEvaluator does this for an item that is viable from the
            // start, before the evaluator is stored in mObservedItems.
            mObservedItems.Add(mViabilityEvaluationFactory.CreateViabilityEvaluator(item, this));
        }
        private void HandleItemRemoved(T item)
        {
            // First throws InvalidOperationException when no stored evaluator holds an item equal
            // to the removed one. When there are duplicates, the earliest matching evaluator is
            // taken.
            var observedItem = mObservedItems.First(i => i.Item.Equals(item));
            // Read before Dispose. An item that was not viable was never announced through
            // ItemAdded, so it leaves with no event.
            var wasViable = observedItem.IsViable;
            observedItem.Dispose();
            // A viable item that leaves the source raises ItemRemoved and CollectionUpdated
            // from this class.
            mObservedItems.Remove(observedItem);
            if (wasViable)
            {
                ItemBecameUnviable(item);
            }
        }

        #endregion

        public void Clear()
        {
            mObservableCollection.Clear();
        }

        public bool Contains(T item)
        {
            return ViableItems.ContainsAotCompatible(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            var i = arrayIndex;
            foreach (var item in ViableItems)
            {
                array[i++] = item;
            }
        }

        /// <summary>
        /// Counts by walking every evaluator on each call, as Contains does.
        /// </summary>
        public int Count { get { return ViableItems.Count(); } }
        public bool IsReadOnly { get { return mObservableCollection.IsReadOnly; } }

        public ICollection<T> Collection
        {
            set { mObservableCollection.Collection = value; }
        }

        public void Dispose()
        {
            mObservableCollection.ItemAdded -= HandleItemAdded;
            mObservableCollection.ItemRemoved -= HandleItemRemoved;

            // Disposing each evaluator detaches it from its viability sources; the list itself is
            // left as it is.
            mObservedItems.Apply(i => i.Dispose());
        }

        private IEnumerable<T> ViableItems
        {
            get
            {
                // The query is lazy, so each enumeration re-reads IsViable and reflects the
                // evaluators' state at that moment.
                return mObservedItems.Where(i => i.IsViable).Select(i => i.Item);
            }
        }
    }
}
