/*
 * Contract for savegame back ends: setup through Instantiate and InitializeUserStorage, then
 * promise-based listing, reading, writing and deleting. Exists and the modification-time queries
 * are answered synchronously.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Platform
{
    public interface ISavegameStorage : IDisposable
    {
        bool IsEnabled { get; }
        bool CanReadModificationTime { get; }

        IPromise<Nothing> Instantiate();
        IPromise<Nothing> InitializeUserStorage();
        IPromise<IEnumerable<string>> GetAvailableSavegames();
        IPromise<Stream> Read(string path, string customExtension = null, StorageOperationFlags operationFlags = StorageOperationFlags.None);
        /// <summary>
        /// StorageParams carries the target path and optional extension together with display text
        /// for the save.
        /// </summary>
        IPromise<Nothing> Write(StorageParams parameter, MemoryStream data, StorageOperationFlags operationFlags = StorageOperationFlags.None);
        bool Exists(string path, string customExtension = null);
        DateTime? ReadModificationTime(string path, string customExtension = null);
        IPromise<Nothing> Delete(string path, string customExtension = null);
        void WriteModificationTime(DateTime date, string path, string customExtension = null);
    }
}
