/*
 * Describes how to build and tear down the UI for one data subtype TData of a collection whose
 * items are typed T. It records TData's Type and a create callback that accepts T, along with a
 * dispose callback and a filter over T.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class TemplateTypeEntry<T, TData> : ITemplateTypeEntry<T> where TData : T
	{
		private readonly Func<T, IUserInterfaceBase> mCreateCallback;
		private readonly Action<IUserInterfaceBase> mDisposeCallback;
		private readonly Predicate<T> mFilter;
		private readonly Type mType;

		public TemplateTypeEntry(Func<TData, IUserInterfaceBase> createCallback, Action<IUserInterfaceBase> disposeCallback)
			: this(createCallback, disposeCallback, d => true)
		{
		}

		public TemplateTypeEntry(Func<TData, IUserInterfaceBase> createCallback, Action<IUserInterfaceBase> disposeCallback, Predicate<T> filter)
		{
			mType = typeof (TData);
			// The cast to TData throws InvalidCastException if an item that is not a TData reaches
			// this callback.
			mCreateCallback = data => createCallback((TData) data);
			mDisposeCallback = disposeCallback;
			mFilter = filter;
		}

		public Type Type
		{
			get { return mType; }
		}

		public Action<IUserInterfaceBase> DisposeCallback
		{
			get { return mDisposeCallback; }
		}

		public Func<T, IUserInterfaceBase> CreateCallback
		{
			get { return mCreateCallback; }
		}

		public Predicate<T> Filter
		{
			get { return mFilter; }
		}
	}
}
