/*
 * Splits an observed collection into pages of fixed size and mirrors the current page into
 * Content, which wraps a private list. Setting ObservedCollection resets to page 0, subscribes to
 * its updates and refreshes. Each update, Next or Previous then goes through RefreshContent, which
 * recomputes the page count, clamps the current page, refills Content and updates both flags.
 * ObservedCollection must be set before Next or Previous, because RefreshContent reads it.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;

namespace RENSAREN.Client.UserInterface.Paging
{
	public class PagingViewModel<T> : IPagingViewModel<T>
	{
		readonly int mPageSize;
		readonly ObservableBool mHasNextPage;
		readonly ObservableBool mHasPreviousPage;
		readonly ObservableInt mCurrentPage;
		readonly ObservableInt mTotalPages;
		readonly List<T> mContent = new List<T>();

		IObservableCollection<T> mObservableCollection;

		public PagingViewModel(int pageSize)
		{
			mPageSize = pageSize;
			Content = new ObservableCollection<T>(mContent);
			mHasNextPage = new ObservableBool(false);
			mHasPreviousPage = new ObservableBool(false);
			mTotalPages = new ObservableInt();
			mCurrentPage = new ObservableInt();
		}

		public IObservableCollection<T> Content { get; private set; }

		public IObservableValue<bool> HasNextPage
		{
			get
			{
				return mHasNextPage;
			}
		}

		public IObservableValue<bool> HasPreviousPage
		{
			get
			{
				return mHasPreviousPage;
			}
		}

		public IObservableValue<int> CurrentPage
		{
			get
			{
				return mCurrentPage;
			}
		}

		public IObservableValue<int> TotalPages
		{
			get
			{
				return mTotalPages;
			}
		}

		public IObservableCollection<T> ObservedCollection
		{
			set
			{
				// Unsubscribing keeps a replaced collection from still triggering refreshes of
				// this pager.
				if (mObservableCollection != null)
				{
					mObservableCollection.CollectionUpdated -= RefreshContent;
				}

				mObservableCollection = value;
				mCurrentPage.Value = 0;

				mObservableCollection.CollectionUpdated += RefreshContent;
				RefreshContent();
			}
		}

		public void Next()
		{
			// Moving past the last page is undone by the clamp in RefreshContent.
			mCurrentPage.Value++;
			RefreshContent();
		}

		public void Previous()
		{
			mCurrentPage.Value--;
			RefreshContent();
		}

		void RefreshContent()
		{
			// at least 1, otherwise the current page will become -1.
			mTotalPages.Value = Math.Max((int) Math.Ceiling(mObservableCollection.Count/(float) PageSize), 1);
			// With 25 items and a page size of 10, TotalPages is ceil(2.5) = 3, so a current page
			// of 5 is clamped to 2. An empty collection gives 1 page, and page 0.
			mCurrentPage.Value = Math.Min(mCurrentPage.Value, mTotalPages.Value - 1);

			Content.Clear();
			mObservableCollection.Skip(CurrentStartIndex).Take(CurrentElementCount).Apply(Content.Add);

			mHasPreviousPage.Value = mCurrentPage.Value > 0;
			// There is a next page when more than one page of items remains from the start index:
			// with 25 items and size 10, page 1 gives 15 > 10 (true) and page 2 gives 5 (false).
			mHasNextPage.Value = mObservableCollection.Count - CurrentStartIndex > PageSize;
		}

		private int CurrentStartIndex
		{
			get { return mCurrentPage.Value*PageSize; }
		}

		private int CurrentElementCount
		{
			get
			{
				// The last page may be partial: with 25 items, size 10 and page 2, this takes
				// min(10, 5) = 5 items.
				return Math.Min(PageSize, mObservableCollection.Count - CurrentStartIndex);
			}
		}

		public int PageSize
		{
			get { return mPageSize; }
		}
	}
}
