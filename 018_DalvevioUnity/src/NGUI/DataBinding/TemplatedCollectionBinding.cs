/*
 * Builds one UI element per collection item through the creator and tears it down through the
 * disposer. Creation and disposal are driven by the base binding's Add, OnItemRemoved and
 * Initialize. After Initialize, and after each add or remove when reordering is enabled, it sorts
 * the entries by getOrder. It then attaches them, in that order, to the supplied anchors.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class TemplatedCollectionBinding<TCollection, TUserInterfaceClass, TParameter> :
		ATemplatedCollectionBinding<TCollection, TUserInterfaceClass, TParameter>
		where TUserInterfaceClass : IUserInterfaceBase
	{
		private readonly Func<TCollection, TParameter, TUserInterfaceClass> mCreator;
		private readonly Action<TUserInterfaceClass> mDisposer;
		private readonly IEnumerable<IAnchorWrapper> mAutomaticAnchors;
		private readonly Func<TCollection, float> mGetOrder;
		private readonly bool mReorderOnModification;

		public TemplatedCollectionBinding(IObservableCollection<TCollection> collection,
		                                  Func<TCollection, TParameter, TUserInterfaceClass> creator, Action<TUserInterfaceClass> disposer,
		                                  IEnumerable<TParameter> parameters)
			: this(collection, creator, disposer, parameters, new IAnchorWrapper[0], getOrder => 0, false)
		{
		}

		public TemplatedCollectionBinding(IObservableCollection<TCollection> collection,
		                                  Func<TCollection, TParameter, TUserInterfaceClass> creator, Action<TUserInterfaceClass> disposer,
		                                  IEnumerable<TParameter> parameters, IEnumerable<IAnchorWrapper> automaticAnchors,
		                                  Func<TCollection, float> getOrder, bool reorderOnModification)
			: base(collection, parameters)
		{
			mCreator = creator;
			mDisposer = disposer;
			mAutomaticAnchors = automaticAnchors;
			mGetOrder = getOrder;
			mReorderOnModification = reorderOnModification;
		}

		private void ReAnchor()
		{
			// Sorts ascending by getOrder. List.Sort is not stable, so entries with equal keys may
			// swap places.
			mEntries.Sort(
				(x, y) => mGetOrder(x.Data)
					.CompareTo(mGetOrder(y.Data)));
			using (var ownEnum = mEntries.GetEnumerator())
			using (var wraperEnum = mAutomaticAnchors.GetEnumerator())
			{
				// Pairing stops at the shorter sequence. With 5 entries and 3 anchors, the last
				// two entries are not attached.
				while (ownEnum.MoveNext() && wraperEnum.MoveNext())
				{
					ownEnum.Current.Ui.AttachToAnchor(wraperEnum.Current);
				}
			}
		}

		protected override void Add(TCollection data)
		{
			base.Add(data);
			// With reordering off, items added after Initialize are never attached to an anchor
			// here.
			if (mReorderOnModification)
			{
				ReAnchor();
			}
		}

		protected override TUserInterfaceClass CreateUiElement(TCollection data, TParameter parameter)
		{
			return mCreator(data, parameter);
		}

		public override void Initialize()
		{
			base.Initialize();
			// Anchoring runs after base.Initialize so it covers the entries that call produced.
			ReAnchor();
		}

		protected override void OnItemRemoved(TCollection data)
		{
			// The removed entry is dropped by the base first, so the remaining entries shift up
			// into the freed anchors.
			base.OnItemRemoved(data);
			if (mReorderOnModification)
			{
				ReAnchor();
			}
		}

		protected override void DisposeUiElement(TCollection data, TUserInterfaceClass ui)
		{
			mDisposer(ui);
		}
	}
}
