/*
 * Maps an observed value to an output through a fixed list of key/value pairs and pushes the
 * matching output to a setter. This happens at Initialize and on every change until Dispose.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class ValueLookupBinding<TInput, TOutput> : IBinding
	{
		private readonly IObservableValue<TInput> mObservable;
		private readonly Action<TOutput> mSetter;
		private readonly KeyValuePair<TInput, TOutput>[] mLookups;

		public ValueLookupBinding(IObservableValue<TInput> observable, Action<TOutput> setter,
		                          params KeyValuePair<TInput, TOutput>[] lookups)
		{
			mObservable = observable;
			mSetter = setter;
			mLookups = lookups;
		}

		public void Initialize()
		{
			mObservable.ValueChanged += OnValueChanged;
			OnValueChanged(mObservable.Value);
		}

		public void Dispose()
		{
			mObservable.ValueChanged -= OnValueChanged;
		}

		private bool TryGetValue(TInput input, out TOutput output)
		{
			// Linear scan using static Equals, so null keys match null input. With duplicate keys,
			// the first pair wins.
			foreach (var lookup in mLookups)
			{
				if (Equals(lookup.Key, input))
				{
					output = lookup.Value;
					return true;
				}
			}
			output = default(TOutput);
			return false;
		}

		private void OnValueChanged(TInput value)
		{
			TOutput output;
			// A value with no matching key leaves the setter uncalled, so the previous output
			// stays in place.
			if (TryGetValue(value, out output))
			{
				mSetter(output);
			}
		}
	}
}
