/*
 * A disposable mouse controller that exposes its button behavior and polls clicks when given the
 * frame delta.
 */
using System;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    public interface IMouseInputController : IDisposable
    {
        IMouseInputBehavior MouseInputBehavior
        {
            get;
        }

        void ProcessMouseClicks(float dT);
    }
}
