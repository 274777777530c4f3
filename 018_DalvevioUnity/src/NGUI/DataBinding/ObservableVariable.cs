/*
 * Holds a value of type T and raises ValueChanged with the new value only when an assignment
 * differs from the stored one.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ObservableVariable<T> : IObservableVariable<T>
	{
		private T mValue;
		
		public ObservableVariable()
		{
		    mValue = default(T);
		}
		
		public ObservableVariable(T value)
		{
		    mValue = value;
		}
		
		public override string ToString()
		{
			return string.Format("ObservableVariable: {0}", mValue);
		}

		public T Value
        {
			get
			{
			    return mValue;
			}
			set
			{
			    // The static object.Equals treats two nulls as equal, so assigning null over null
			    // raises nothing.
			    if (!Equals(mValue, value))
				{
				    mValue = value;
				    
				    if (ValueChanged != null)
					{
					    ValueChanged(mValue);
					}
				}
			}
		}
		
		public event Action<T> ValueChanged;
	}
}
