using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace Dalvevio.Unity.ResourceLoading
{
    /// <summary>
    /// Loads typed assets from Unity's Resources folders. It returns null for an empty path, a
    /// missing asset or one of another type.
    /// </summary>
    public class UnityResourceLoader : IResourceLoader
    {
        public T Load<T>(string path) where T : UnityEngine.Object
        {
            if (string.IsNullOrEmpty(path))
            {
                Logger.Error("Resource path is null or empty");
                return null;
            }

            string resourcePath = path.Replace(@"\", "/");
            try
            {
                // The "as" cast yields null when the asset exists but is not a T.
                T resource = Resources.Load(resourcePath) as T;
                return resource;
            }
            catch (System.Exception)
            {
                // A thrown exception is logged with the normalized path and turns into a null
                // result.
                Logger.Error("Could not load resource at '{0}'", resourcePath);
            }

            return null;
        }
    }
}
