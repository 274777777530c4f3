/*
 * Wraps a Unity AssetBundle, together with the path to report in logs, for two IAssetBundle
 * interfaces. Loads go to the bundle. With a null bundle, Load logs an error naming the asset,
 * type and path and returns null instead of throwing, and Unload does nothing.
 */
namespace RENSAREN.UnityCommons.Wrapper
{
    using System;
    using global::RENSAREN.Core.Compatibility.Coverage;
    using UnityEngine;
    using Logger = global::RENSAREN.Core.Compatibility.Logging.Logger;

    [IgnoreForCoverage]
    public class AssetBundleWrapper : IAssetBundle, Interfaces.Wrapper.IAssetBundle
    {
        private readonly AssetBundle mBundle;
        private readonly string mPath;

        public AssetBundleWrapper(AssetBundle bundle, string path)
        {
            mBundle = bundle;
            mPath = path;
        }

        /// <summary>
        /// For a bundle that has no path to name in the log.
        /// </summary>
        public AssetBundleWrapper(AssetBundle bundle)
            : this(bundle, string.Empty)
        {
        }

        #region Implementation of IAssetBundle

        public object Load(string name, Type type)
        {
            // Unity's == overload also treats a destroyed bundle as null, so such a bundle takes
            // the error path.
            if (mBundle != null)
            {
                return mBundle.LoadAsset(name, type);
            }
            else
            {
                Logger.Default.Error("Couldn't load {0}({1}) from {2}", name, type.Name, mPath);
                return null;
            }
        }

        public AssetBundle AssetBundle { get { return mBundle; } }

        #endregion

        /// <summary>
        /// true also unloads the objects already loaded from the bundle; false keeps them.
        /// </summary>
        public void Unload(bool unload)
        {
            if (AssetBundle != null)
            {
                AssetBundle.Unload(unload);
            }
        }
    }
}
