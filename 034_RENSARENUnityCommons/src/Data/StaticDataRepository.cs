/*
 * Loads the game's static data from per-name JSON files and shares it through one static
 * repository. Reading Instance while none is set loads synchronously from streaming assets. The
 * callback overloads instead build the repository around a ParallelStaticDataLoader and publish it
 * at once. Every loader reads files through ReadFrom, and StaticData throws until some path has
 * assigned it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;

using UnityEngine;

using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Data 
{
    [IgnoreForCoverage]
    public class StaticDataRepository : IStaticDataRepository
    {
        [UsedImplicitly]
        public StaticDataRepository()
        {
        }

        /// <summary>
        /// Setting null makes the next read reload from Application.streamingAssetsPath, replacing
        /// whatever repository was set before.
        /// </summary>
        public static IStaticDataRepository Instance
        {
            get
            {
                if (sInstance == null)
                {
                    InitializeFromStreamingAssets();
                }

                return sInstance;
            }
            set
            {
                sInstance = value;
            }
        }

        public IStaticData StaticData
        {
            get
            {
                // Guards reads before any load has assigned the data, for example on a repository
                // made by the parameterless constructor.
                if (mStaticData == null)
                {
                    throw new InvalidOperationException("Staticdata not initialized");
                }

                return mStaticData;
            }
            set
            {
                mStaticData = value;
            }
        }

        /// <summary>
        /// Blocks until StaticDataLoader.Load has read every file and only then sets sInstance, so
        /// a read that throws leaves the previous instance in place.
        /// </summary>
        public static void InitializeFromStreamingAssets()
        {
            Logger.Default.Info("Loading static data sequential");

            var instance = new StaticDataRepository();
            var hintPath = Application.streamingAssetsPath;
            instance.LoadStaticData( hintPath );
            sInstance = instance;
        }

        public static void InitializeFromStreamingAssets (Action callback)
        {
            var hintPath = Application.streamingAssetsPath;
            InitializeFromLoadingHint(callback, hintPath);
        }

        /// <summary>
        /// Order matters here. The StaticData wraps the loader's LoadedData before BeginLoading is
        /// called, and the repository becomes sInstance right after BeginLoading returns. The
        /// callback is handed to the loader rather than invoked here.
        /// </summary>
        public static void InitializeFromLoadingHint (Action callback, string basePath)
        {
            Logger.Default.Info("Loading static data from hint-directory: {0}", basePath);

            var repository = new StaticDataRepository();
            var loader = new ParallelStaticDataLoader( p => ReadFrom(basePath, p) );
            repository.mStaticData = new StaticData( loader.LoadedData );
            loader.BeginLoading(callback);
            sInstance = repository;
        }


        private void LoadDataParallel(string basePath, Action callback)
        {
            // Runs LoadStaticDataParallel on a worker thread and invokes callback, if one is
            // given, from RunWorkerCompleted.
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += (sender, args) => LoadStaticDataParallel(sender, basePath);
            backgroundWorker.RunWorkerCompleted += (sender, args) => callback?.Invoke();
            backgroundWorker.RunWorkerAsync();
        }

        private void LoadStaticDataParallel(object sender, string basepath)
        {
            var worker = sender as BackgroundWorker;

            // Times the blocking load and logs the elapsed milliseconds together with the version
            // read from the loaded Globals.VersioningInfo.
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            LoadStaticData( basepath );

            stopWatch.Stop();
            Logger.Debug.Info("Deserialization of Static data took {0} ms, Version: {1}", 
                        stopWatch.ElapsedMilliseconds, 
                        mStaticData.Globals.VersioningInfo.Version);

            worker.ReportProgress(100);
        }

        private void LoadStaticData( string basepath )
        {
            // ReadFrom resolves each name the loader requests against basepath.
            var staticDataLoader = new StaticDataLoader( path => ReadFrom(basepath, path) );

            mStaticData = new StaticData( staticDataLoader.Load() );
        }

        private static string ReadFrom( string basePath, string path )
        {
            // Example: basePath "/assets" and path "items" read "/assets/items.json";
            // File.ReadAllText throws if the file is absent.
            return File.ReadAllText( Path.Combine( basePath, path + ".json" ) );
        }

	    private static IStaticDataRepository sInstance;
        private IStaticData mStaticData;
    }
}
