/*
 * An observable Vector3 whose event is stored in a private delegate through explicit add and
 * remove accessors. Assigning an unequal value raises the event.
 */
using UnityEngine;
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ObservableVector3 : IObservableVariable<Vector3>
	{
		private Vector3 mValue;
		private Action<Vector3> mValueChanged;
		
		public ObservableVector3(Vector3 initialValue)
		{
			mValue = initialValue;
		}
		
		public ObservableVector3() : this(new Vector3())
		{
		}

		public Vector3 Value
		{
			get
			{
				return mValue;
			}
			set
			{
			    // Vector3.Equals compares components exactly, unlike the tolerant ==, so even tiny
			    // changes raise the event.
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

		public event Action<Vector3> ValueChanged
		{
			add
			{
				mValueChanged += value;
			}
			remove
			{
				mValueChanged -= value;
			}
		}
	}
}
