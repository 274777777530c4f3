/*
 * Holds an int and raises ValueChanged synchronously with the new value when an assignment changes
 * it, so assigning 5 over 5 raises nothing; constructors never raise.
 */
using System;
using System.Runtime.CompilerServices;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class ObservableInt : IObservableVariable<int>
	{
		private int mValue;

		private Action<int> mValueChanged;

		public int Value
		{
			get { return mValue; }
			set
			{
				if (!Equals(mValue, value))
				{
					mValue = value;
					if (mValueChanged != null)
						mValueChanged(value);
				}
			}
		}

		public ObservableInt(int initialValue)
		{
			mValue = initialValue;
		}

		public ObservableInt() : this(default(int)) { }

		public event Action<int> ValueChanged
		{
			// Synchronized accessors lock on this instance while handlers are attached or removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mValueChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { mValueChanged -= value; }
		}
	}
}
