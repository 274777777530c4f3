/*
 * Top-level input contract. It is disposable and updatable, gives access to the Unity input
 * function wrapper, the mouse and keyboard controllers and a camera dragger, and accepts changes
 * of application focus.
 */
using System;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Input.Keyboard;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Input.Utility;
using RENSAREN.UnityCommons.Visualization.JANCamera;

namespace RENSAREN.UnityCommons.Input {
    public interface IInputController : IDisposable, IUpdatableSystem {
        IInputUnityFunctionWrapper InputUnityFunctionWrapper { get; }
        /// <summary>
        /// Mouse and CameraDragger can be set, while Keyboard and the wrapper are get-only.
        /// </summary>
        IMouseInputController Mouse { get; set; }
        IKeyboardInputController Keyboard { get; }
        CameraDragger CameraDragger { get; set; }

        void SetApplicationFocus(bool focus);
    }
}
