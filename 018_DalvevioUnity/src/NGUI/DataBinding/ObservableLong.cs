/*
 * Stores a long and raises ValueChanged with the new value whenever the setter receives a
 * different value.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class ObservableLong : IObservableVariable<long>
	{
		private long mValue;
		private Action<long> mValueChanged;

		public event Action<long> ValueChanged
		{
			add { mValueChanged += value; }
			remove { mValueChanged -= value; }
		}

		public long Value
		{
			get { return mValue; }
			set
			{
				// Assigning an equal value, such as 5 over 5, neither stores nor raises anything.
				if (!Equals(mValue, value))
				{
					mValue = value;
					if (mValueChanged != null)
					{
						mValueChanged(value);
					}
				}
			}
		}

		public ObservableLong(long initialValue)
		{
			mValue = initialValue;
		}

		/// <summary>
		/// Starts at 0.
		/// </summary>
		public ObservableLong() : this(0)
		{
		}
	}
}
