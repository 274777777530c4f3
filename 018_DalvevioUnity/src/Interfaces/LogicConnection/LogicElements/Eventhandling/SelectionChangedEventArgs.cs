using System;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling
{
    /// <summary>
    /// The entry of a list or menu that is selected now.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public string Selection { get; private set; }

        public SelectionChangedEventArgs(string selection)
        {
            Selection = selection;
        }
    }
}
