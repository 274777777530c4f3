/*
 * Builds the download paths for one level's files from a base URL and a level name. The
 * constructor normalizes both values once, and each path property appends a level-specific file
 * name to the base, which always ends in a slash.
 */
using System;
using RENSAREN.UnityCommons;

namespace RENSAREN.Client.Mission
{
    public class LevelDataDefinition
    {
        private readonly string mBaseUrl;


        public LevelDataDefinition(string baseUrl, string levelName)
        {
            mBaseUrl = GetPathElement(baseUrl);
            // All trailing slashes are removed so the name can go straight into file names, e.g.
            // "Forest/" becomes "Forest".
            LevelName = levelName.TrimEnd('/');
        }

        public string LevelName { get; private set; }

        public string AssetBundlePath
        {
            get
            {
                return GetPath(string.Format("{0}.unity3d", LevelName));
            }
        }

        public string GridDataPath
        {
            get
            {
                return GetPath(string.Format("{0}.bin", LevelName));
            }
        }

        private string GetPath(string fileName)
        {
            return string.Format("{0}{1}", mBaseUrl, fileName);
        }

        /// <summary>
        /// Ensures the base ends with '/', so "data" becomes "data/" and GetPath("Forest.bin")
        /// yields "data/Forest.bin"; a base that already ends in '/' is kept as is.
        /// </summary>
        private static string GetPathElement(string rawPathElement)
        {
            if (!rawPathElement.EndsWith("/"))
            {
                return rawPathElement + "/";
            }
            else
            {
                return rawPathElement;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}(levelName: {1})", nameof(LevelDataDefinition), LevelName);
        }
    }
}
