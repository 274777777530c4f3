/*
 * Tracks game objects that are marked to survive scene loads and disposes all of them on Dispose.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.UnityCommons.Wrapper;

namespace RENSAREN.Client.Visualization
{
    public class DontDestroyOnLoadController : IDontDestroyOnLoadController
    {
        private readonly List<IGameObjectWrapper> mManagedGameObjects = new List<IGameObjectWrapper>();

        public void RegisterGameObject(IGameObjectWrapper gameObject)
        {
            // Comparison is by reference, so registering the same object again neither adds it
            // twice nor calls DontDestroyOnLoad again.
            if (mManagedGameObjects.Any(m=>m == gameObject))
                return;
            
            mManagedGameObjects.Add(gameObject);
            gameObject.DontDestroyOnLoad();
        }

        public void UnregisterGameObject(IGameObjectWrapper gameObject)
        {
            // Only stops tracking the object; it stays marked to survive scene loads and is not
            // disposed.
            mManagedGameObjects.RemoveAll(m=>m == gameObject);
        }

        public void Dispose()
        {
            foreach (var go in mManagedGameObjects)
            {
                go.Dispose();
            }
        }
    }
}
