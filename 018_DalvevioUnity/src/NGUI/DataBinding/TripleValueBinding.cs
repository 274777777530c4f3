/*
 * Combines three observable inputs through a converter and pushes the result to a setter. This
 * happens once at Initialize and again whenever any input changes, until Dispose.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class TripleValueBinding<TInput1, TInput2, TInput3, TOutput> : IBinding
	{
		private readonly Func<TInput1, TInput2, TInput3, TOutput> mConverter;
		private readonly Action<TOutput> mSetter;
		private readonly IObservableValue<TInput1> mInput1;
		private readonly IObservableValue<TInput2> mInput2;
		private readonly IObservableValue<TInput3> mInput3;

		public TripleValueBinding(Func<TInput1, TInput2, TInput3, TOutput> converter, Action<TOutput> setter,
		                          IObservableValue<TInput1> input1, IObservableValue<TInput2> input2, IObservableValue<TInput3> input3)
		{
			mConverter = converter;
			mSetter = setter;
			mInput1 = input1;
			mInput2 = input2;
			mInput3 = input3;
		}

		public void Initialize()
		{
			mInput1.ValueChanged += OnValue1Changed;
			mInput2.ValueChanged += OnValue2Changed;
			mInput3.ValueChanged += OnValue3Changed;
			// Pushes an initial result so the setter is correct before any input changes.
			mSetter(mConverter(mInput1.Value, mInput2.Value, mInput3.Value));
		}

		private void OnValue3Changed(TInput3 value3)
		{
			// Each handler uses the value passed in for its own input and reads the other two
			// inputs' current Value. Changing one input therefore recomputes with the latest of
			// all three.
			mSetter(mConverter(mInput1.Value, mInput2.Value, value3));
		}

		private void OnValue2Changed(TInput2 value2)
		{
			mSetter(mConverter(mInput1.Value, value2, mInput3.Value));
		}

		private void OnValue1Changed(TInput1 value1)
		{
			mSetter(mConverter(value1, mInput2.Value, mInput3.Value));
		}

		public void Dispose()
		{
			mInput1.ValueChanged -= OnValue1Changed;
			mInput2.ValueChanged -= OnValue2Changed;
			mInput3.ValueChanged -= OnValue3Changed;
		}
	}
}
