/*
 * Registers and unregisters wrapped game objects with a disposable controller.
 */
using System;
using RENSAREN.UnityCommons.Wrapper;

namespace RENSAREN.Client.Visualization
{
    public interface IDontDestroyOnLoadController : IDisposable
    {
        void RegisterGameObject(IGameObjectWrapper gameObject);
        void UnregisterGameObject(IGameObjectWrapper gameObject);
    }
}
