using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace RENSAREN.UnityCommons.Interfaces.Input.Mouse
{
    /// <summary>
    /// Manage <see cref="IMouseButtonController"/> for all mouse buttons. Dispose entails setting All MouseButtonControllers
    /// to <see cref=" IMouseButtonController.Dispose"/> and setting <see cref="Enabled"/> to false
    /// </summary>
    public interface IMouseInputController : IDisposable
    {
        /// <summary>
        /// A disabled controller is expected to stop processing clicks.
        /// </summary>
        bool Enabled { get; set; }
        /// <summary>
        /// Pumps all three button controllers plus wheel and move events for one frame.
        /// </summary>
        void ProcessMouseClicks(float dT);
        IMouseButtonController LeftButton { get; }
        IMouseButtonController RightButton { get; }
        IMouseButtonController MiddleButton { get; }

        /// <summary>
        /// Wheel and move carry drag deltas; move start and end carry mouse action data.
        /// </summary>
        event EventHandler<DragEventArgs> OnMouseWheel;
        event EventHandler<DragEventArgs> OnMouseMove;
        event EventHandler<MouseActionEventArgs> OnMouseMoveStart;
        event EventHandler<MouseActionEventArgs> OnMouseMoveEnd;
    }

}
