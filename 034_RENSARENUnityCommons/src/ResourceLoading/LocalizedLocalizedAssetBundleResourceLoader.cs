using System;
using Dalvevio.Core.Unity;
using Dalvevio.Core.Unity.Interfaces;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Wrapper;
using IAssetBundle = RENSAREN.UnityCommons.Wrapper.IAssetBundle;
using RENSAREN.Core.Compatibility.Logging;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using Object = UnityEngine.Object;

namespace RENSAREN.UnityCommons.ResourceLoading
{
    public class LocalizedLocalizedAssetBundleResourceLoader : ILocalizedAssetBundleResourceLoader
    {
        private IAssetBundle mAssetBundle;
        private IAssetBundle mCommonAssetBundle;

        #region interface implementations

        public void LoadText(string path, Action<LoadResult<string>> callback)
        {
            throw new NotSupportedException("Loading text is not supported by this resource loader");
        }

        public T LoadResource<T>(string path) where T : Object
        {
            throw new NotSupportedException("Loading resources is not supported by this resource loader");
        }

        /// <summary>
        /// Will try to load the given path (will try the common asset bundle first and if that doesn't work the normal one). On a failure both calls will fail and a typed null will be returned.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public IAudioClip LoadAudioClip(string path)
        {
            // Both bundles must be set, even when the clip would be found in only one.
            if (mAssetBundle == null || mCommonAssetBundle == null)
            {
                Logger.Default.Error("Could not load Audio Clip '{0}' because no assetbundle was loaded", path);
                return null;
            }
            // The common bundle wins, so a clip of the same path there hides the localized one.
            object audioClip = mCommonAssetBundle.Load(path, typeof(UnityEngine.AudioClip));
            if (audioClip != null)
            {
                return new AudioClip((UnityEngine.AudioClip)audioClip);
            }

            audioClip = mAssetBundle.Load(path, typeof(UnityEngine.AudioClip));

            // Returns null when neither bundle holds the clip.
            return audioClip != null ? new AudioClip((UnityEngine.AudioClip)audioClip) : null;
        }

        /// <summary>
        /// Sets the main assetbundle
        /// </summary>
        /// <param name="assetBundle"></param>
        public void SetAssetBundle(IAssetBundle assetBundle)
        {
            mAssetBundle = assetBundle;
        }

        /// <summary>
        /// Sets an assetbundle that will be used for every localization
        /// </summary>
        /// <param name="assetBundle"></param>
        public void SetCommonAssetBundle(IAssetBundle assetBundle)
        {
            mCommonAssetBundle = assetBundle;
        }
        #endregion
    }
}
