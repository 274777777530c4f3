/*
 * Savegame storage that accepts every call and stores nothing; each operation succeeds at once
 * with an empty or neutral result. Reads yield a new empty stream, listing yields an empty list,
 * Exists is false and no modification time is ever reported. Callers therefore see a working but
 * always empty store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Platform
{
    public class NullSavegameStorage : ISavegameStorage
    {
        public void Dispose()
        {
        }

        public bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reports true, yet ReadModificationTime returns null for every path.
        /// </summary>
        public bool CanReadModificationTime { get { return true; } }

        public IPromise<Nothing> Instantiate()
        {
            return new Promise<Nothing>().Set(new Nothing());
        }

        public IPromise<Nothing> InitializeUserStorage()
        {
            return new Promise<Nothing>().Set(new Nothing());
        }

        public IPromise<IEnumerable<string>> GetAvailableSavegames()
        {
            return new Promise<IEnumerable<string>>().Set(new List<string>());
        }

        public IPromise<Stream>
            Read(string path, string customExtension = null, StorageOperationFlags operationFlags = StorageOperationFlags.None)
        {
            // Returns a fresh empty MemoryStream on each call, so a reader sees zero bytes rather
            // than a failure.
            return new Promise<Stream>().Set(new MemoryStream());
        }

        public IPromise<Nothing> Write(StorageParams parameter, MemoryStream stream, StorageOperationFlags operationFlags = StorageOperationFlags.None)
        {
            // The data is discarded, so a later Read or Exists will not see it.
            return new Promise<Nothing>().Set(new Nothing());
        }

        public bool Exists(string path, string customExtension = null)
        {
            return false;
        }

        public DateTime? ReadModificationTime(string path, string customExtension = null)
        {
            return null;
        }

        public IPromise<Nothing> Delete(string path, string customExtension = null)
        {
            return new Promise<Nothing>().Set(new Nothing());
        }
        /// <summary>
        /// Not part of ISavegameStorage, so it is reachable only through this type.
        /// </summary>
        public string GetNextCustomSavePath()
        {
            return "";
        }

        public void WriteModificationTime(DateTime date, string path, string customExtension = null)
        {
        }
    }
}
