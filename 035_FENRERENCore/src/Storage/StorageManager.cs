/*
 * Keeps one process-wide registry from string keys to file caches, each stored at
 * Settings.storagePath + "/.fenreren/cache/" + key + ".cache". Callers register a cache with
 * AddFileCache and fetch it with GetFileCache. LoadFileCachesToMemory instead scans that directory
 * and registers and loads one cache per file, keyed by the file name without its extension. Each
 * load reports through OnFileFinish, and once every file has reported, OnLoadFinish carries the
 * success and failure counts. Settings must be assigned before any path is built, because both
 * AddFileCache and the loader read Settings.storagePath.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using FENREREN.Core;
using FENREREN.Core.Utils;

namespace FENREREN.Core.Storage
{
    /// <summary>
    /// Lazily created singleton that maps cache keys to file caches. Each key is backed by
    /// &lt;storagePath&gt;/.fenreren/cache/&lt;key&gt;.cache.
    /// </summary>
    internal class StorageManager
    {
        /// <summary>
        /// Created on first access to Instance. The static PlayerPrefSettings and FileCache
        /// properties also go through Instance, so touching them creates it as well.
        /// </summary>
        private static StorageManager sInstance;
		private const string defaultPath = "/.fenreren/cache/";
		private const string fileNameExtension = ".cache";
  
        private PlayerPrefService mPlayerPrefs;
        private Dictionary<string, FileCacheService> mFileCache;

		/// <summary>
		/// Running counts for the current LoadFileCachesToMemory pass. The load callbacks compare
		/// their sum with the file count to detect the end. Both are zeroed at the start of a pass
		/// and again after the finish event.
		/// </summary>
		public int fileLoadSuccess = 0;
		public int fileLoadFail = 0;
        /// <summary>
        /// The public events only forward to the Invoker delegate fields below, and the emit
        /// helpers raise those fields.
        /// </summary>
        public event EventHandler<FileLoadFinishArgs> OnFileFinish
		{
			add{
				OnFileFinishInvoker += value;
			}
			remove{
                OnFileFinishInvoker -= value;
			}
		}

		public event EventHandler<AllFilesLoadFinishArgs> OnLoadFinish
		{
			add { 
                OnLoadFinishInvoker += value;
			}
			remove{
                OnLoadFinishInvoker -= value;
			}
		}

		public event EventHandler OnError
		{
			add{
                OnErrorInvoker += value;
			}
			remove{
                OnErrorInvoker -= value;
			}
		}

		protected internal EventHandler<FileLoadFinishArgs> OnFileFinishInvoker;
		protected internal EventHandler<AllFilesLoadFinishArgs> OnLoadFinishInvoker;
		protected internal EventHandler OnErrorInvoker;

		public static StorageManager Instance
		{
			get
			{
				if (sInstance == null)
				{
					sInstance = new StorageManager();
				}
				return sInstance;
			}
		}

        public static IStorageSettings Settings { get; set; }

        public static PlayerPrefService PlayerPrefSettings
        {
            get { return Instance.mPlayerPrefs; }
            set { Instance.mPlayerPrefs = value; }
        }

        public static Dictionary<string, FileCacheService> FileCache
        {
            get { return Instance.mFileCache; }
            set { Instance.mFileCache = value; }
        }

        private StorageManager()
        {
            mPlayerPrefs = new PlayerPrefStorage();
            mFileCache = new Dictionary<string, FileCacheService>();
        }

        public static bool HasFileCache(string key)
        {
            // Validation runs before the lookup, so a key with characters outside the pattern
            // throws ArgumentException rather than returning false.
            checkInvalidCharacters(key);
            return Instance.mFileCache.ContainsKey(key);
        }


        /// <summary>
        /// Example: key "USER_PROFILE_STORAGE_KEY" with storagePath "/data" gives
        /// "/data/.fenreren/cache/USER_PROFILE_STORAGE_KEY.cache". Throws ArgumentException for a
        /// key that is already registered.
        /// </summary>
        public static FileCacheService  AddFileCache(string key)
        {
            checkInvalidCharacters(key);
            if (!Instance.mFileCache.ContainsKey(key))
		    {
                string path = Settings.storagePath;
		        FileCacheService fcs = new FileCacheStorage(true, path + defaultPath + key + fileNameExtension);
                Instance.mFileCache.Add(key, fcs);
                return fcs;
		    }
            else
            {
                throw new System.ArgumentException("File Cache with the given key exists");
            }
        }

        /// <summary>
        /// The pattern is anchored at both ends, so every character must be a letter, a digit, a
        /// space or one of _?.,+-. For example, "profile/1" throws because '/' is not in the set,
        /// so a key cannot add a path separator to the built file path.
        /// </summary>
        private static void checkInvalidCharacters(string key)
        {
            Regex rgx = new Regex("^[a-zA-Z0-9 _?.,+-]*$");
            if (!rgx.IsMatch(key))
            {
                throw new System.ArgumentException("File name contains invalid characters. Allow characters: [a-zA-Z0-9 _?.,+-] ");
            }
        }
		
		/// <summary>
		/// Should call once when Unity MonoBehavior Awake to load the File cache
		/// </summary>
		public void OnAwake(){
			LoadFileCachesToMemory();
		}

		public void LoadFileCachesToMemory() {
		    
            FileLoadCountReset();
            Logger.I("LoadFileCacheToMemory");

			// This is the same directory AddFileCache builds paths under, so each file found here
			// maps back to the key it was saved with. For example,
			// "/data/.fenreren/cache/SCORES.cache" registers the key "SCORES".
			string path = Settings.storagePath + defaultPath;

			string[] fileEntries = null;
            if (Directory.Exists(path))
            {
                fileEntries = Directory.GetFiles(path);
            }
            // With no directory or no files, the finish event fires at once with counts 0 and 0,
            // so listeners are not left waiting.
            if (fileEntries == null || fileEntries.Length == 0)
            {
				AllFilesLoadFinishArgsEmit(fileLoadSuccess, fileLoadFail);
                return;
            }

            foreach (string file in fileEntries)
            {
				Logger.I(file);
				Logger.I(Path.GetFileName(file));
                // Registers through AddFileCache, which throws ArgumentException if the key is
                // already registered or the file name has characters outside the allowed set.
                FileCacheService fcs = AddFileCache(Path.GetFileNameWithoutExtension(file));
                fcs.Load(delegate(bool success)
                {
					if (success)
					{
						fileLoadSuccess++;
					}
					else 
					{
						fileLoadFail++;
					}
                    LoadFileFinishArgsEmit(success, file);

					// The callback captures fileEntries to get the total. Example: with 3 files,
					// after two successes and one failure the sum reaches 3, so OnLoadFinish fires
					// with (2, 1) and the counters go back to zero.
					if (fileLoadFail + fileLoadSuccess == fileEntries.Length)
						{
						AllFilesLoadFinishArgsEmit(fileLoadSuccess, fileLoadFail);
						FileLoadCountReset();
						}
                });
				
            }
		}

		private void LoadFileFinishArgsEmit(bool success, string file) {
			FileLoadFinishArgs loadArgs = new FileLoadFinishArgs();
			loadArgs.Success = success;
			loadArgs.FileName = Path.GetFileName(file);
			if (OnFileFinishInvoker != null)
			{
				OnFileFinishInvoker(this, loadArgs);
			}
		}

		private void AllFilesLoadFinishArgsEmit(int loadSuccess, int loadFail) {
			AllFilesLoadFinishArgs allFilesLoadArgs = new AllFilesLoadFinishArgs();
			allFilesLoadArgs.FileLoadSuccess = loadSuccess;
			allFilesLoadArgs.FileLoadFail = loadFail;
			if (OnLoadFinishInvoker != null)
			{
				OnLoadFinishInvoker(this, allFilesLoadArgs);
			}
		}

		private void FileLoadCountReset()
		{
			fileLoadSuccess = 0;
			fileLoadFail = 0;
		}

        public static FileCacheService GetFileCache(string key)
		{
            checkInvalidCharacters(key);
			if (Instance.mFileCache.ContainsKey(key))
			{
                return Instance.mFileCache[key];
			}
			// Unlike HasFileCache, a missing key throws instead of returning a value, so callers
			// check FileCache or HasFileCache first.
			throw new KeyNotFoundException(string.Empty);
		}
    }
}
