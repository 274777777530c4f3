/*
 * Disposable camera controller that exposes a Unity camera controller, accepts added modules and
 * is updated by a time delta.
 */
using System;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera
{
    public interface ICameraController : IDisposable
    {
        IUnityCameraController Camera { get; }

        void AddModule(ICameraControllerModule module);
        void Update(float delta);
    }
}
