using System;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;

namespace RENSAREN.Client.ResourceLoading
{
    /// <summary>
    /// Loads text files that ship inside the build's resources, e.g. the bundled client base
    /// configuration. The path is a resource path without file extension; the callback runs before
    /// LoadText returns, with an error result when no text resource exists at that path.
    /// </summary>
    public class LocalFileLoader : IFileLoader
    {
        public void LoadText(string path, Action<LoadResult<string>> callback)
        {
            // Unity resource paths use forward slashes only.
            var resourcePath = path.Replace('\\', '/');
            var textAsset = Resources.Load<TextAsset>(resourcePath);
            if (textAsset == null)
            {
                Logger.Error("LocalFileLoader.LoadText(): no text resource at '{0}'", resourcePath);
                callback(LoadResult<string>.CreateErrorResult(String.Format("No text resource at '{0}'", resourcePath)));
                return;
            }
            callback(new LoadResult<string>(textAsset.text));
        }
    }
}
