/*
 * A lock that takes a timeout, exposes Unlocked, and is updated by a time delta.
 */
namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera
{
    public interface IModuleLock
    {
        void Unlock();

        void Lock(float timeOut);

        bool Unlocked { get; }

        void Update(float delta);
    }
}
