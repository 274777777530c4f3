/*
 * Decides whether the news window should appear and preloads its image. Preload fetches a text
 * file whose content is taken as the image path. It then compares that path with the last one
 * stored in PlayerPrefs under a per-account key (account hash plus "NewsImage"). If the path is
 * unchanged, the promise resolves and ShouldShowNewsWindow stays false. Otherwise the new path is
 * saved, the texture is loaded, and on success Texture is set and the flag is raised. The promise
 * fails if the text is empty or the texture does not load.
 */
using System;

using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.UnityWeb;

using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Interfaces.Utilities;

using UnityEngine;

using JsonFx.Json;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class NewsWindowViewModel : INewsWindowViewModel
    {
        private const string PLAYERPREFS_NEWSIMAGE = "NewsImage";

        private readonly string mNewsInfoPath;
        private readonly IRemoteFileLoader mRemoteFileLoader;
        private readonly string mAccountHash;
        /// <summary>
        /// Starts false and is set only after a texture loads, so a repeated path or any failure
        /// leaves the window hidden.
        /// </summary>
        private bool mShouldShowNewsWindow;
        private string mNewsTexturePath;

        public NewsWindowViewModel(string newsInfoPath, IRemoteFileLoader remoteFileLoader, string accountHash)
        {
            mNewsInfoPath = newsInfoPath;
            mRemoteFileLoader = remoteFileLoader;
            mAccountHash = accountHash;
        }

        public IPromise<Nothing> Preload()
        {
            var promise = new Promise<Nothing>(false);

            mRemoteFileLoader.LoadText(mNewsInfoPath, loadResult => OnInfoLoaded(loadResult, promise), 2f);

            return promise;
        }

        private void OnInfoLoaded(LoadResult<string> loadResult, Promise<Nothing> promise)
        {
            mNewsTexturePath = loadResult.Value;
            // A null or empty result counts as a failure, and the loader's error text becomes the
            // exception message.
            if (string.IsNullOrEmpty(mNewsTexturePath))
            {
                Logger.Warning("NewsWindowSceneLogic: Error while trying to fetch {0}. Message: {1}!", mNewsInfoPath, loadResult.Error);
                promise.Set(new InvalidOperationException(loadResult.Error));
                return;
            }
            var prefsKey = mAccountHash + PLAYERPREFS_NEWSIMAGE;

            // When a PlayerPrefs entry is named by the path itself, the path is copied into the
            // account key, so the next comparison matches and the texture is not loaded.
            if (PlayerPrefs.HasKey(mNewsTexturePath))
                PlayerPrefs.SetString(prefsKey, mNewsTexturePath);

            if (PlayerPrefs.GetString(prefsKey) == mNewsTexturePath)
            {
                promise.Set(new Nothing());
                return;
            }

            // The path is saved before the texture load starts, so it is recorded even if the load
            // fails, and the next Preload with the same path resolves without showing anything.
            PlayerPrefs.SetString(prefsKey, mNewsTexturePath);
            PlayerPrefs.Save();

            mRemoteFileLoader.LoadTexture(mNewsTexturePath, newTextureResult => OnNewsTextureLoaded(newTextureResult, promise));
        }

        private void OnNewsTextureLoaded(LoadResult<Texture2D> loadResult, Promise<Nothing> promise)
        {
            if (!loadResult.Succeeded)
            {
                promise.Set(new InvalidOperationException(string.Format("Error loading news screen: {0}", loadResult.Error)));
                return;
            }

            Texture = loadResult.Value;
            mShouldShowNewsWindow = true;
            promise.Set(new Nothing());
        }

        public Texture Texture { get; private set; }

        public bool ShouldShowNewsWindow
        {
            get
            {
                return mShouldShowNewsWindow;
            }
        }
    }
}
