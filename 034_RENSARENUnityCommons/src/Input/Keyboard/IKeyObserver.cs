/*
 * Events for one key. OnIsActive carries MouseActionEventArgs, while OnActivate and OnDeactivate
 * carry no arguments.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using System;

namespace RENSAREN.UnityCommons.Input.Keyboard
{
    public interface IKeyObserver
    {
        event EventHandler<MouseActionEventArgs> OnIsActive;

        event Action OnActivate;

        event Action OnDeactivate;
    }
}
