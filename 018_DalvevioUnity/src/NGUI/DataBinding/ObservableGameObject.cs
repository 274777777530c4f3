/*
 * Holds a GameObject reference and raises ValueChanged synchronously with the new reference when
 * an assignment replaces it; the parameterless constructor starts at null and no constructor
 * raises anything.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ObservableGameObject : IObservableValue<GameObject>
    {
        private GameObject mValue;

        private Action<GameObject> mValueChanged;

        public GameObject Value
        {
            get { return mValue; }
            set
            {
                // Assigning the object already held raises nothing; swapping between null and an
                // object raises with the new reference, null included.
                if (!Equals(mValue, value))
                {
                    mValue = value;
                    if (mValueChanged != null)
                        mValueChanged(value);
                }
            }
        }

        public ObservableGameObject(GameObject initialValue)
        {
            mValue = initialValue;
        }

        public ObservableGameObject() : this(default(GameObject)) { }

        public event Action<GameObject> ValueChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { mValueChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { mValueChanged -= value; }
        }
    }
}
