/*
 * Holds a string and raises ValueChanged synchronously with the new value when an assignment
 * changes it; the parameterless constructor starts at null and no constructor raises anything.
 */
using System;
using System.Runtime.CompilerServices;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ObservableString : IObservableVariable<string>
    {
        private string mValue;

        private Action<string> mValueChanged;

        public string Value
        {
            get { return mValue; }
            set
            {
                // Strings compare by content, so an equal string in a new instance raises nothing,
                // while null to empty raises once.
                if (!Equals(mValue, value))
                {
                    mValue = value;
                    if (mValueChanged != null) 
						mValueChanged(value);
                }
            }
        }

        public ObservableString(string initialValue)
        {
            mValue = initialValue;
        }

        public ObservableString() : this(default(string)) {}

        public event Action<string> ValueChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mValueChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mValueChanged -= value; }
        }
    }
}
