using System;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling
{
    /// <summary>
    /// The text of an input when it was submitted.
    /// </summary>
    public class TextSubmittedEventArgs : EventArgs
    {
        public string SubmittedValue { get; private set; }

        public TextSubmittedEventArgs(string submittedValue)
        {
            SubmittedValue = submittedValue;
        }
    }
}
