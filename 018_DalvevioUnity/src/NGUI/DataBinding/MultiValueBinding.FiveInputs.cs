/*
 * Feeds five observable inputs into one setter. Whenever any input changes, the setter receives
 * that input's new value together with the current Value of the other four. The constructor only
 * stores references. Initialize subscribes all five handlers and then calls the setter once, so
 * the target is in step before any change occurs. Dispose removes the same five handlers.
 */
namespace Dalvevio.Unity.NGUI.DataBinding {
    public class MultiValueBinding<TInput1, TInput2, TInput3, TInput4, TInput5> : IBinding
    {
        /// <summary>
        /// Inside this class, Action refers to this five-argument delegate, not System.Action.
        /// </summary>
        public delegate void Action(TInput1 input1, TInput2 input2, TInput3 input3, TInput4 input4, TInput5 input5);
		private readonly IObservableValue<TInput1> mInput1;
		private readonly IObservableValue<TInput2> mInput2;
		private readonly IObservableValue<TInput3> mInput3;
		private readonly IObservableValue<TInput4> mInput4;
		private readonly IObservableValue<TInput5> mInput5;
        private readonly Action mSetter;

        public MultiValueBinding(Action setter,
                                 IObservableValue<TInput1> input1,
                                 IObservableValue<TInput2> input2,
                                 IObservableValue<TInput3> input3,
                                 IObservableValue<TInput4> input4,
                                 IObservableValue<TInput5> input5)
        {
            mSetter = setter;
            mInput1 = input1;
            mInput2 = input2;
            mInput3 = input3;
            mInput4 = input4;
            mInput5 = input5;
        }
        
        public void Dispose()
        {
			mInput1.ValueChanged -= OnValue1Changed;
			mInput2.ValueChanged -= OnValue2Changed;
			mInput3.ValueChanged -= OnValue3Changed;
			mInput4.ValueChanged -= OnValue4Changed;
			mInput5.ValueChanged -= OnValue5Changed;
        }

        /// <summary>
        /// Subscribing before the first setter call means a change raised during that call still
        /// reaches a handler.
        /// </summary>
        public void Initialize()
        {
			mInput1.ValueChanged += OnValue1Changed;
			mInput2.ValueChanged += OnValue2Changed;
			mInput3.ValueChanged += OnValue3Changed;
			mInput4.ValueChanged += OnValue4Changed;
			mInput5.ValueChanged += OnValue5Changed;
		    mSetter(mInput1.Value,
		            mInput2.Value,
		            mInput3.Value,
		            mInput4.Value,
                    mInput5.Value);
		}

        /// <summary>
        /// The changed value comes from the event argument; the other four are read from their
        /// observables at call time. The other handlers follow the same pattern.
        /// </summary>
        private void OnValue1Changed(TInput1 value1)
        {
			mSetter(value1, 
					mInput2.Value, 
					mInput3.Value, 
					mInput4.Value,
					mInput5.Value);
		}
		
		private void OnValue2Changed(TInput2 value2)
		{
			mSetter(mInput1.Value, 
					value2, 
					mInput3.Value,
					mInput4.Value,
					mInput5.Value);
		}
		
		private void OnValue3Changed(TInput3 value3)
		{
			mSetter(mInput1.Value, 
					mInput2.Value, 
					value3,
					mInput4.Value,
					mInput5.Value);
		}
		
		private void OnValue4Changed(TInput4 value4)
		{
			mSetter(mInput1.Value, 
					mInput2.Value, 
					mInput3.Value,
					value4,
					mInput5.Value);
		}
		
		private void OnValue5Changed(TInput5 value5)
		{
			mSetter(mInput1.Value, 
					mInput2.Value, 
					mInput3.Value,
					mInput4.Value,
					value5);
		}
	}
}
