/*
 * Extends the file loader with asset bundle, texture and timed text loads that report through
 * callbacks. Only asset bundle loads also return a progress object with an error string.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Utilities
{
    public interface IRemoteFileLoader : IFileLoader
    {
        IRemoteFileLoaderProgress LoadAssetBundle(
            string path,
            Action<LoadResult<AssetBundle>> callback);

        /// <summary>
        /// The new modifier re-declares the inherited LoadText with the same signature, hiding the
        /// base member.
        /// </summary>
        new void LoadText(
            string path,
            Action<LoadResult<string>> callback);

        void LoadTexture(string path, Action<LoadResult<Texture2D>> callback);

        void LoadText(string path, Action<LoadResult<string>> callback, float timeout);
    }

    public interface IRemoteFileLoaderProgress : ILoadingProgress
    {
        string Error { get; }
    }
}
