using UnityEngine;

namespace Dalvevio.Unity.ResourceLoading
{
    /// <summary>
    /// Shares one combined loader that starts with the Resources loader. Later loaders are asked
    /// first, so Resources is the last fallback.
    /// </summary>
    public class UnityResources
    {
        private static readonly MultiResourceLoader sLoader;

        static UnityResources()
        {
            sLoader = new MultiResourceLoader();
            sLoader.AddLoader(new UnityResourceLoader());
        }

        public static IResourceLoader Instance { get { return sLoader; } }

        public static void AddLoader(IResourceLoader loader)
        {
            sLoader.AddLoader(loader);
        }
    }
}
