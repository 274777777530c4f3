/*
 * Keeps a list ordered by a comparer: it sorts the list once up front and inserts each added item
 * at its sorted position.
 */
using System.Collections.Generic;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class SortedObservableCollection<T> : ObservableCollection<T>
	{
		private readonly List<T> mCollection;
		private readonly IComparer<T> mComparer;

		public SortedObservableCollection(List<T> collection, IComparer<T> comparer)
			: base(collection)
		{
			mCollection = collection;
			mComparer = comparer;
			// Sorts the caller's list in place.
			mCollection.Sort(comparer);
		}

		public override void Add(T item)
		{
			// When the item is absent, BinarySearch returns the bitwise complement of the
			// insertion point. In [1,3], adding 2 yields -2, and ~(-2) is 1, so 2 lands between
			// them. An equal item found is inserted at its index.
			var index = mCollection.BinarySearch(item, mComparer);
			mCollection.Insert(index < 0 ? ~index : index, item);
			InvokeItemAdded(item);
		}
	}
}
