/*
 * Holds a bool and raises ValueChanged synchronously, with the new value, only when an assignment
 * flips it; the constructors set the value without raising anything.
 */
using System;
using System.Runtime.CompilerServices;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ObservableBool : IObservableVariable<bool>
    {
        private bool mValue;

        private Action<bool> mValueChanged;

        public bool Value
        {
            get { return mValue; }
            set
            {
                // The field is updated before handlers run, so a handler reading Value sees the
                // new value; assigning true over true does nothing.
                if (!Equals(mValue, value))
                {
                    mValue = value;
                    if (mValueChanged != null)
                        mValueChanged(value);
                }
            }
        }

        public ObservableBool(bool initialValue)
        {
            mValue = initialValue;
        }

        public ObservableBool() : this(default(bool)) { }

        public event Action<bool> ValueChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mValueChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mValueChanged -= value; }
        }
    }
}
