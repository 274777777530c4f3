using System;

namespace FENREREN.Core.Storage
{
    /// <summary>
    /// Key/value storage of the SDK: the player prefs (PlayerPrefService) and the file caches
    /// (FileCacheService). Set values live in memory until Save or SaveSync writes them out.
    /// </summary>
    internal interface IStorage
    {
        void SetString(string key, string value);

        /// <summary>
        /// Throws ArgumentException for a key that holds no string.
        /// </summary>
        string GetString(string key);

        bool HasKey(string key);

        void DeleteKey(string key);

        void DeleteAll();

        /// <summary>
        /// Writes, in the background where the store allows it; callback, if given, gets whether it worked.
        /// </summary>
        void Save(Action<bool> callback);

        bool SaveSync();
    }
}
