/*
 * Loads a file by trying several loaders in turn until one succeeds. Every load call creates a
 * state object that starts the first loader at once. Each failure moves on to the next loader. The
 * caller's callback runs exactly once, with the first successful result or, if every loader fails,
 * with the last failure. The state objects are referenced only through the callbacks passed to the
 * loaders.
 */
using System;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public class MultiLocationFileLoader : IRemoteFileLoader, IFileLoader
    {
        /// <summary>
        /// The order of this array is the order in which loaders are tried; an empty array makes
        /// every load throw an index error.
        /// </summary>
        private readonly IRemoteFileLoader[] mLoaders;

        public MultiLocationFileLoader(params IRemoteFileLoader[] loaders)
        {
            this.mLoaders = loaders;
        }

        /// <summary>
        /// Returns the state object itself, so progress queries follow whichever loader is active
        /// at the moment.
        /// </summary>
        public IRemoteFileLoaderProgress LoadAssetBundle(string path, Action<Interfaces.Utilities.LoadResult<AssetBundle>> callback)
        {
            return new AssetbundleFileLoaderState(mLoaders, path, callback);
        }

        public void LoadTexture(string path, Action<Interfaces.Utilities.LoadResult<Texture2D>> callback)
        {
            new FileLoaderState<Texture2D>(mLoaders, callback, (l, c) => l.LoadTexture(path, c));
        }

        /// <summary>
        /// Both interfaces declare LoadText with the same signature, so each gets an explicit
        /// implementation that starts the same fallback chain.
        /// </summary>
        void IRemoteFileLoader.LoadText(string path, Action<Interfaces.Utilities.LoadResult<string>> callback)
        {
            new FileLoaderState<string>(mLoaders, callback, (l, c) => l.LoadText(path, c));
        }

        public void LoadText(string path, Action<Interfaces.Utilities.LoadResult<string>> callback, float timeout)
        {
            new FileLoaderState<string>(mLoaders, callback, (l, c) => l.LoadText(path, c, timeout));
        }

        void IFileLoader.LoadText(string path, Action<Interfaces.Utilities.LoadResult<string>> callback)
        {
            new FileLoaderState<string>(mLoaders, callback, (l, c) => l.LoadText(path, c));
        }

        /// <summary>
        /// Runs the fallback chain for one request; mStartLoading supplies the loader-specific
        /// call, so one class serves textures and text.
        /// </summary>
        private class FileLoaderState<T>
        {
            private readonly IRemoteFileLoader[] mLoaders;
            private readonly Action<Interfaces.Utilities.LoadResult<T>> mCallback;
            private readonly Action<IRemoteFileLoader, Action<Interfaces.Utilities.LoadResult<T>>> mStartLoading;

            private int mCurrentLoadingIndex;

            public FileLoaderState(IRemoteFileLoader[] loaders, Action<Interfaces.Utilities.LoadResult<T>> callback, Action<IRemoteFileLoader, Action<Interfaces.Utilities.LoadResult<T>>> startLoading)
            {
                this.mLoaders = loaders;
                this.mCallback = callback;
                this.mStartLoading = startLoading;
                StartLoadingNext();
            }

            private void StartLoadingNext()
            {
                mStartLoading(mLoaders[mCurrentLoadingIndex], OnLoaded);
            }

            private void OnLoaded(Interfaces.Utilities.LoadResult<T> result)
            {
                // With three loaders where the first two fail, the index moves 0, 1, 2 and the
                // third loader's result reaches the callback whether or not it succeeded.
                if (!result.Succeeded)
                {
                    mCurrentLoadingIndex++;
                    if (mCurrentLoadingIndex < mLoaders.Length)
                    {
                        StartLoadingNext();
                        return;
                    }
                }

                mCallback(result);
            }
        }

        /// <summary>
        /// Asset bundle loads get their own chain because they also have to report progress.
        /// </summary>
        private class AssetbundleFileLoaderState : IRemoteFileLoaderProgress, ILoadingProgress
        {
            private readonly IRemoteFileLoader[] mLoaders;
            private readonly Action<Interfaces.Utilities.LoadResult<AssetBundle>> mCallback;
            private readonly string mPath;

            private int mCurrentLoadingIndex;
            /// <summary>
            /// Replaced on each retry, so Progress, HasFinished and Error describe only the current
            /// attempt, and Progress can fall back when a new loader starts.
            /// </summary>
            private IRemoteFileLoaderProgress mCurrentProgress;

            public AssetbundleFileLoaderState(IRemoteFileLoader[] loaders, string path, Action<Interfaces.Utilities.LoadResult<AssetBundle>> callback)
            {
                this.mLoaders = loaders;
                this.mCallback = callback;
                this.mPath = path;
                StartLoadingNext();
            }

            private void StartLoadingNext()
            {
                mCurrentProgress = mLoaders[mCurrentLoadingIndex].LoadAssetBundle(mPath, OnLoaded);
            }

            private void OnLoaded(Interfaces.Utilities.LoadResult<AssetBundle> result)
            {
                if (!result.Succeeded)
                {
                    mCurrentLoadingIndex++;
                    if (mCurrentLoadingIndex < mLoaders.Length)
                    {
                        StartLoadingNext();
                        return;
                    }
                }

                mCallback(result);
            }

            public float Progress
            {
                get { return mCurrentProgress.Progress; }
            }

            public bool HasFinished
            {
                get { return mCurrentProgress.HasFinished; }
            }

            public string Error
            {
                get { return mCurrentProgress.Error; }
            }
        }
    }
}
