using System;
using System.Collections.Generic;
using FENREREN.Core.Utils;

namespace FENREREN.Core.Storage
{
    /// <summary>
    /// A named cache whose entries are kept in memory (memCache) and written to one file as a
    /// whole. Subclasses do the file work in SaveSyncHelper, LoadSyncHelper and
    /// DeleteFileSyncHelper. Load runs at once and replaces the memory with the file's entries;
    /// Save writes in the background (Loom).
    /// </summary>
    internal abstract class FileCacheService : IStorage
    {
        private const string KEY_NOT_FOUND = "Key not found";

        protected bool compressAndEncodeData;
        protected string filePath;
        protected Dictionary<string, CacheModel> memCache = new Dictionary<string, CacheModel>();

        public abstract bool SaveSyncHelper();

        public abstract bool LoadSyncHelper();

        public abstract bool DeleteFileSyncHelper();

        public string FilePath
        {
            get { return filePath; }
        }

        public void SetString(string key, string value)
        {
            memCache[key] = new CacheModel(ConfigurationUtils.STRING, value);
        }

        public string GetString(string key)
        {
            CacheModel model;
            if (!memCache.TryGetValue(key, out model))
            {
                throw new ArgumentException(KEY_NOT_FOUND);
            }
            return (string)model.value;
        }

        public bool HasKey(string key)
        {
            return memCache.ContainsKey(key);
        }

        public void DeleteKey(string key)
        {
            memCache.Remove(key);
        }

        /// <summary>
        /// Empties the memory only; the file keeps its entries until the next save.
        /// </summary>
        public void DeleteAll()
        {
            memCache.Clear();
        }

        public void Save(Action<bool> callback)
        {
            Lib.Loom.Loom.RunAsync(() => {
                bool result = false;
                try { result = SaveSync(); }
                finally { if (callback != null) callback(result); }
            });
        }

        public bool SaveSync()
        {
            return SaveSyncHelper();
        }

        /// <summary>
        /// Reads the file into memory and calls back, before returning, with whether it worked: a
        /// missing or unreadable file gives false and leaves the memory as it was.
        /// </summary>
        public void Load(Action<bool> callback)
        {
            bool result = false;
            try
            {
                result = LoadSync();
            }
            catch (Exception e)
            {
                Logger.E("Loading the file cache " + filePath + " failed: " + e.Message);
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        public bool LoadSync()
        {
            return LoadSyncHelper();
        }

        public bool DeleteFileSync()
        {
            return DeleteFileSyncHelper();
        }
    }
}
