/*
 * Shows a collection of TSource as a collection of its base type TTarget without copying items.
 * Reads pass straight through, with items cast up on enumeration, while writes and lookups cast
 * items down with as before handing them to the source. The constructor subscribes to the source's
 * three events and re-raises each one through this object's own delegates. Dispose removes those
 * subscriptions, and until then the source holds a reference to this wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ConverterObservableCollection<TSource, TTarget> : IObservableCollection<TTarget> where TSource : class, TTarget where TTarget : class
    {
        private readonly IObservableCollection<TSource> mSourceCollection;


        public int Count
        {
            get { return mSourceCollection.Count; }
        }

        public bool IsReadOnly
        {
            get { return mSourceCollection.IsReadOnly; }
        }

        public ICollection<TTarget> Collection
        {
            set
            {
                // ToList enumerates at once, so an item that is not a TSource throws
                // InvalidCastException here, before the assignment, and the source keeps its old
                // content.
                mSourceCollection.Collection = value.Cast<TSource>().ToList();
            }
        }


        #region Event Handling

        private Action<TTarget> mItemAddedDelegate;

        public event Action<TTarget> ItemAdded
        {
            add { mItemAddedDelegate += value; }
            remove { mItemAddedDelegate -= value; }
        }

        private Action<TTarget> mItemRemovedDelegate;

        public event Action<TTarget> ItemRemoved
        {
            add { mItemRemovedDelegate += value; }
            remove { mItemRemovedDelegate -= value; }
        }

        private Action mCollectionUpdatedDelegate;

        public event Action CollectionUpdated
        {
            add { mCollectionUpdatedDelegate += value; }
            remove { mCollectionUpdatedDelegate -= value; }
        }

        #endregion

        public ConverterObservableCollection(IObservableCollection<TSource> sourceCollection)
        {
            mSourceCollection = sourceCollection;
            // Private methods are used as handlers, so Dispose can remove exactly these three
            // subscriptions.
            mSourceCollection.ItemAdded += InvokeItemAdded;
            mSourceCollection.ItemRemoved += InvokeItemRemoved;
            mSourceCollection.CollectionUpdated += InvokeCollectionUpdated;
        }


        public IEnumerator<TTarget> GetEnumerator()
        {
            return mSourceCollection.Cast<TTarget>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(TTarget item)
        {
            // as yields null for an item that is not a TSource, and that null is what the source
            // receives. Contains and Remove below convert their argument the same way.
            mSourceCollection.Add(item as TSource);
        }

        public void Clear()
        {
            mSourceCollection.Clear();
        }

        public bool Contains(TTarget item)
        {
            return mSourceCollection.Contains(item as TSource);
        }

        public void CopyTo(TTarget[] array, int arrayIndex)
        {
            // The array's current contents are cast into a new TSource array, and a non-null
            // element of another type throws. The source then fills that copy, and Count elements
            // from arrayIndex are copied back. For example, with length 5, arrayIndex 1 and Count
            // 3, slots 1 to 3 are rewritten.
            var destArray = array.Cast<TSource>().ToArray();
            mSourceCollection.CopyTo(destArray, arrayIndex);
            Array.Copy(destArray, arrayIndex, array, arrayIndex, mSourceCollection.Count);
        }

        public bool Remove(TTarget item)
        {
            return mSourceCollection.Remove(item as TSource);
        }

        public void Dispose()
        {
            mSourceCollection.ItemAdded -= InvokeItemAdded;
            mSourceCollection.ItemRemoved -= InvokeItemRemoved;
            mSourceCollection.CollectionUpdated -= InvokeCollectionUpdated;
        }


        private void InvokeItemAdded(TSource item)
        {
            // The delegate stays null until someone subscribes, hence the check. The same holds
            // for the two methods below.
            if (mItemAddedDelegate != null)
                mItemAddedDelegate(item);
        }

        private void InvokeItemRemoved(TSource item)
        {
            if (mItemRemovedDelegate != null)
                mItemRemovedDelegate(item);
        }

        private void InvokeCollectionUpdated()
        {
            if (mCollectionUpdatedDelegate != null)
                mCollectionUpdatedDelegate();
        }


    }
}
