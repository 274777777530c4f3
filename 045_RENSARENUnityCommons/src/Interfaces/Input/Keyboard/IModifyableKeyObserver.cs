/*
 * Adds toggling, per-step updates and disposal to a key observer.
 */
using System;

namespace RENSAREN.UnityCommons.Interfaces.Input.Keyboard
{
    public interface IModifyableKeyObserver : IKeyObserver, IDisposable
    {
        void ToggleOn();
        void ToggleOff();

        void Update(float delta);
    }
}
