/*
 * Loads typed assets by path from one asset bundle, returning null for an empty path or when the
 * asset is missing or of another type.
 */
using System;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace Dalvevio.Unity.ResourceLoading
{
    public class AssetBundleResourceLoader : IResourceLoader
    {
        private readonly AssetBundle mBundle;

        public AssetBundleResourceLoader(AssetBundle bundle)
        {
            mBundle = bundle;
        }

        public T Load<T>(string path) where T : UnityEngine.Object
        {
            if (string.IsNullOrEmpty(path))
            {
                Logger.Error("Resource path is null or empty");
                return null;
            }

            // Backslashes become forward slashes, e.g. "ui\icons\a" becomes "ui/icons/a".
            string resourcePath = path.Replace(@"\", "/");
            return mBundle.Load(resourcePath) as T;
        }
    }
}
