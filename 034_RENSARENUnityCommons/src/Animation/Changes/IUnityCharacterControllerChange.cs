/*
 * A change run on an entity controller. Start binds it to a controller and takes an optional
 * finish callback, Update advances it by a delta time, and both return a bool.
 */
using System;

namespace RENSAREN.UnityCommons.Animation.Changes {
    public interface IUnityCharacterControllerChange {
        bool Start(AnUnityEntityController characterController, Action onFinished = null);
        bool Update(float deltaTime);
    }
}
