/*
 * Binds one resource loader to one fixed path, so a caller can later load the text at that path
 * without knowing either. The result comes back through a callback.
 */
using System;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.ResourceLoading
{
    public class ConfigloadingStrategy
    {
        private readonly IResourceLoader mLoader;

        public string Path { get; private set; }

        public ConfigloadingStrategy(IResourceLoader loader, string path)
        {
            mLoader = loader;
            Path = path;
        }

        public void Load(Action<LoadResult<string>> callback)
        {
            mLoader.LoadText(Path, callback);
        }
    }
}
