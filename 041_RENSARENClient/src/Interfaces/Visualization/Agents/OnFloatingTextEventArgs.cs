using System;

namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    /// <summary>
    /// Carries the text of a floating text to show.
    /// </summary>
    public class OnFloatingTextEventArgs : EventArgs
    {
        public string Message { get; private set; }

        public OnFloatingTextEventArgs(string message)
        {
            Message = message;
        }
    }
}
