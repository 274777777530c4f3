using System;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling
{
    /// <summary>
    /// The text of an input before and after it changed.
    /// </summary>
    public class TextChangedEventArgs : EventArgs
    {
        public string OldValue { get; private set; }
        public string NewValue { get; private set; }

        public TextChangedEventArgs(string oldValue, string newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
