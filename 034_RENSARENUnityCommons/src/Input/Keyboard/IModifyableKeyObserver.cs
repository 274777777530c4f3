/*
 * A key observer that ToggleOn and ToggleOff switch, and that Update advances with the elapsed
 * time and the mouse position.
 */
using RENSAREN.Core.Compatibility.Math;
using System;

namespace RENSAREN.UnityCommons.Input.Keyboard
{
    public interface IModifyableKeyObserver : IKeyObserver, IDisposable
    {
        void ToggleOn();

        void ToggleOff();

        void Update(float delta, Vector2D mousePosition);
    }
}
