using System;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling
{
    /// <summary>
    /// The value an element holds after it changed.
    /// </summary>
    public class ValueChangedEventArgs<T> : EventArgs
    {
        public T Value { get; private set; }

        public ValueChangedEventArgs(T value)
        {
            Value = value;
        }
    }
}
