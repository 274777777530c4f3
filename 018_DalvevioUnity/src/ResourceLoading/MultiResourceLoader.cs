using System.Collections.Generic;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace Dalvevio.Unity.ResourceLoading
{
    /// <summary>
    /// Combines several resource loaders and asks the most recently added one first. The first
    /// non-null result wins, and null comes back when every loader fails or the path is empty.
    /// </summary>
    public class MultiResourceLoader : IResourceLoader
    {
        private readonly List<IResourceLoader> mAvailableResourceLoaders = new List<IResourceLoader>();

        public void AddLoader(IResourceLoader loader)
        {
            mAvailableResourceLoaders.Add(loader);
        }

        public T Load<T>(string path) where T : UnityEngine.Object
        {
            if (string.IsNullOrEmpty(path))
            {
                Logger.Error("Resource path is null or empty");
                return null;
            }

            // Example: with A then B added, B is asked first and A only if B returns null.
            for (int i = mAvailableResourceLoaders.Count - 1; i >= 0; i--)
            {
                IResourceLoader loader = mAvailableResourceLoaders[i];

                T resource = loader.Load<T>(path);
                if (resource != null)
                {
                    return resource;
                }
            }

            return null;
        }
    }
}
