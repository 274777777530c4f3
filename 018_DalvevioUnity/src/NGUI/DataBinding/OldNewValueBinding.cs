/*
 * Reports each change of an observable as an (old, new) pair by remembering the last value it has
 * seen.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class OldNewValueBinding<T> : IBinding, IDisposable
	{
		public delegate void Callback(T oldValue, T newValue);

		private readonly IObservableValue<T> mObservable;
		private readonly Callback mCallback;
		private T mOldValue;

		public OldNewValueBinding(IObservableValue<T> observable, Callback callback)
		{
			mObservable = observable;
			mCallback = callback;
		}

		public void Dispose()
		{
			mObservable.ValueChanged -= OnValueChanged;
	    }

	    public void Initialize()
	    {
			mObservable.ValueChanged += OnValueChanged;
			// The baseline is captured at Initialize. OnValueChanged overwrites it only after the
			// callback runs, so the callback always sees the previous value.
			mOldValue = mObservable.Value;
	    }
	    
	    private void OnValueChanged(T newValue)
	    {
			mCallback(mOldValue, newValue);
	        mOldValue = newValue;
	    }
	}
}
