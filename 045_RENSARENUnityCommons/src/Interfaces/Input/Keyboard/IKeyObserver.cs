using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace RENSAREN.UnityCommons.Interfaces.Input.Keyboard
{
    /// <summary>
    /// Inform about a pressed key on a querty input device
    /// </summary>
    public interface IKeyObserver
    {
        /// <summary>
        /// Raised while the key stays active, carrying drag-style data.
        /// </summary>
        event EventHandler<DragEventArgs> OnIsActive;

        /// <summary>
        /// Activate and deactivate mark the edges of a key press.
        /// </summary>
        event Action OnActivate;
        event Action OnDeactivate;
    }
}
