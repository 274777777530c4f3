/*
 * Wraps a caller-supplied collection and turns Add, Remove and Clear into notifications: ItemAdded
 * or ItemRemoved for the item, each followed by CollectionUpdated. Reads such as Contains, Count
 * and enumeration pass straight through to the wrapped collection. Replacing the wrapped
 * collection raises only CollectionUpdated, with no per-item events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ObservableCollection<T> : IObservableCollection<T>
    {
        #region Private members

        private Action<T> mItemAdded;
        private Action<T> mItemRemoved;
        private Action mCollectionUpdatedDelegate;
        private ICollection<T> mCollection;

        #endregion

        #region Public properties
		
		/// <summary>
		/// The getter is private; if the collection is null, every member that reads it throws
		/// NullReferenceException.
		/// </summary>
		public ICollection<T> Collection { private get {
                return mCollection;
            }
            set {
                mCollection = value;
                InvokeCollectionUpdated();
            }
        }
        
		#endregion

		#region Constructors

        public ObservableCollection(ICollection<T> collection)
        {
            // Routed through the setter, so CollectionUpdated fires here, but no handler can be
            // attached yet.
            Collection = collection;
        }
        
        #endregion

        #region IEnumerable implementations

        public IEnumerator<T> GetEnumerator()
        {
            return Collection.GetEnumerator();
        }
		
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		
		#endregion

		#region ICollection implementations

		public virtual void Add(T item)
		{
			Collection.Add(item);

            InvokeItemAdded(item);
		}

		public void Clear()
		{
			// Items are copied before clearing so each can still be reported after the wrapped
			// collection is empty.
			var list = Collection.ToArray();
            var count = list.Length;

			Collection.Clear();

			// Each item raises ItemRemoved then CollectionUpdated: clearing three items gives
			// three of each, and clearing an empty collection raises nothing.
			for (int i = 0; i < count; i++)
			    InvokeItemRemoved(list[i]);
		}
		
		public bool Contains (T item)
		{
			return Collection.Contains(item);
		}
 
		public void CopyTo (T[] array, int arrayIndex)
		{
			Collection.CopyTo(array, arrayIndex);
		}

		public virtual bool Remove (T item)
		{
			var result = Collection.Remove(item);

			// Events fire only when the wrapped collection reports a removal; a missing item
			// raises nothing.
			if (result)
				InvokeItemRemoved(item);

			return result;
		}
		
		public int Count { get { return Collection.Count; } }
		
		public bool IsReadOnly { get { return false; } }

		#endregion

        #region IObservableCollection implementations

        public event Action<T> ItemAdded
        {
            // Synchronized accessors lock on this instance while the handler list changes.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mItemAdded += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mItemAdded -= value; }
        }
		
		public event Action<T> ItemRemoved
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mItemRemoved += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { mItemRemoved -= value; }
		}

        public event Action CollectionUpdated
        {
            add { mCollectionUpdatedDelegate += value; }
            remove { mCollectionUpdatedDelegate -= value; }
        }

        #endregion

        #region Protected methods
        /// <summary>
        /// Protected, so overrides of Add or Remove can raise the same pair of events.
        /// </summary>
        protected void InvokeItemAdded(T item)
        {
            if(mItemAdded != null)
                mItemAdded(item);

            InvokeCollectionUpdated();
        }

        protected void InvokeItemRemoved(T item)
        {
            if(mItemRemoved != null)
                mItemRemoved(item);

            InvokeCollectionUpdated();
        }

        #endregion

        #region Private methods

        private void InvokeCollectionUpdated()
        {
            if (mCollectionUpdatedDelegate != null)
                mCollectionUpdatedDelegate();
        }

		#endregion

		#region IDisposable implementations
		
		public void Dispose()
		{}

		#endregion
    }
}
