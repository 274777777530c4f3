/*
 * Holds a float and raises ValueChanged synchronously with the new value when an assignment
 * changes it; the constructors set the value without raising anything.
 */
using System;
using System.Runtime.CompilerServices;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ObservableFloat : IObservableVariable<float>
    {
        private float mValue;

        private Action<float> mValueChanged;

        public float Value
        {
            get { return mValue; }
            set
            {
                // Float equality treats NaN as equal to NaN and 0 as equal to -0, so assigning NaN
                // over NaN, or -0 over 0, raises nothing.
                if (!Equals(mValue, value))
                {
                    mValue = value;
                    if (mValueChanged != null)
                        mValueChanged(value);
                }
            }
        }

        public ObservableFloat(float initialValue)
        {
            mValue = initialValue;
        }

		public ObservableFloat() : this(default(float)) {}

        public event Action<float> ValueChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mValueChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mValueChanged -= value; }
        }
    }
}
