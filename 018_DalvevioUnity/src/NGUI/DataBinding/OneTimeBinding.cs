/*
 * Runs a setter once per Initialize call without subscribing to anything, so Dispose has nothing
 * to undo.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class OneTimeBinding : IBinding
    {
        private readonly Action mSetter;

        public OneTimeBinding(Action setter)
        {
            mSetter = setter;
        }

        public void Dispose() {}

        public void Initialize()
        {
            mSetter();
        }
    }
}
