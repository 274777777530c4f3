/*
 * Holds a DateTime and raises ValueChanged synchronously with the new value when an assignment
 * changes it; the constructors raise nothing, and the parameterless one starts at
 * DateTime.MinValue.
 */
using System;
using System.Runtime.CompilerServices;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ObservableDateTime : IObservableVariable<DateTime>
    {
        private DateTime mValue;

        private Action<DateTime> mValueChanged;

        public DateTime Value
        {
            get { return mValue; }
            set
            {
                // DateTime equality compares ticks only, so assigning the same instant with a
                // different Kind neither stores it nor raises an event.
                if (!Equals(mValue, value))
                {
                    mValue = value;
                    if(mValueChanged != null)
                        mValueChanged(value);
                }
            }
        }

        public ObservableDateTime(DateTime initialValue) 
        {
            mValue = initialValue;
        }

        public ObservableDateTime() : this(default(DateTime)) {}

        public event Action<DateTime> ValueChanged 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mValueChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mValueChanged -= value; }
        }
    }
}
