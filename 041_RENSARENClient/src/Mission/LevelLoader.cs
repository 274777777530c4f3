using System;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Core.Compability.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Mission
{
    /// <summary>
    ///     The LevelLoader loads a level or returns an unfinished promise if this level is already beeing loaded.
    ///     A completed promise is returned if the requested level was already loaded.
    /// </summary>
    /// <remarks>
    ///     DONT MODIFY WITHOUT REVIEW
    /// </remarks>
    public class LevelLoader : Interfaces.Mission.ILevelLoader
    {
        #region Fields

        #region Members

        private readonly ICoroutineService mCoroutineService;
        private readonly IRemoteFileLoader mRemoteFileLoader;

        #endregion

        #endregion

        #region Constructor

        public LevelLoader(ICoroutineService coroutineService, IRemoteFileLoader remoteFileLoader)
        {
            mCoroutineService = coroutineService;
            mRemoteFileLoader = remoteFileLoader;
        }

        #endregion

        #region Methods

        #region Implementation of Interfaces.Mission.ILevelLoader

        public void LoadLevel(Interfaces.Mission.LevelDataDefinition levelDataDefinition, Action<LoadResult<ILevel>> callback)
        {
            // A fresh state per call keeps results of concurrent loads for different levels apart.
            var loadingState = new LevelLoadingState(callback, levelDataDefinition, mCoroutineService);

            // The two loads may finish in either order; the state waits for both before building
            // the level.
            mRemoteFileLoader.LoadAssetBundle(levelDataDefinition.AssetBundlePath, loadingState.OnAssetBundleLoaded);
            mRemoteFileLoader.LoadText(levelDataDefinition.GridDataPath, loadingState.OnGameGridLoaded);
        }

        #endregion

        /// <summary>
        /// Collects the results of the two downloads and makes sure the caller is called back
        /// exactly once.
        /// </summary>
        private class LevelLoadingState
        {
            private readonly Action<LoadResult<ILevel>> mCallback;
            private readonly Interfaces.Mission.LevelDataDefinition mLevelDataDefinition;
            private readonly ICoroutineService mCoroutineService;
            private bool mCallbackInvoked;

            private AssetBundle mAssetBundle;
            private IGameGrid mGameGrid;
            private System.Collections.Generic.IEnumerable<TileEffectDefinition> mTileEffects;
            private System.Collections.Generic.IEnumerable<SpawnPointDefinition> mSpawnPoints;
            private System.Collections.Generic.IEnumerable<SpawnPointDefinition> mCoreSpawnPoints;

            public LevelLoadingState(Action<LoadResult<ILevel>> callback, Interfaces.Mission.LevelDataDefinition levelDataDefinition,
                ICoroutineService coroutineService)
            {
                mCallback = callback;
                mLevelDataDefinition = levelDataDefinition;
                mCoroutineService = coroutineService;
            }

            public void OnAssetBundleLoaded(LoadResult<AssetBundle> result)
            {
                if (!result.Succeeded)
                {
                    // A failed bundle load is reported at once; a later grid result is then
                    // dropped by the invoked flag.
                    InvokeCallback(LoadResult<ILevel>.CreateFrom(result, assetBundle => null));
                    return;
                }

                Logger.Info("Asset bundle has been loaded");

                if (mCallbackInvoked)
                {
                    // The level load has already been reported as failed; the bundle is not needed.
                    result.Value.Unload(true);
                    return;
                }

                mAssetBundle = result.Value;
                InvokeCallbackIfReady();
            }

            public void OnGameGridLoaded(LoadResult<string> result)
            {
                if (!result.Succeeded)
                {
                    InvokeCallback(LoadResult<ILevel>.CreateFrom(result, gameGrid => null));
                    return;
                }

                try
                {
                    // Drops the first character of the grid text before parsing; an empty text
                    // makes Substring throw, which lands in the catch below.
                    var gridString = result.Value.Substring(1, result.Value.Length - 1);

                    // All four parses read the same trimmed string; if any throws, the exception
                    // becomes the load result.
                    mGameGrid = GameGrid.ParseGrid(gridString);
                    mTileEffects = GameGrid.ParseTileEffects(gridString);
                    mSpawnPoints = GameGrid.ParseAgentSpawnPoints(gridString);
                    mCoreSpawnPoints = GameGrid.ParseCoreSpawnPoints(gridString);

                    // If the callback itself throws here, the catch tries to report again, and the
                    // invoked flag stops that second call.
                    InvokeCallbackIfReady();
                }
                catch (Exception ex)
                {
                    InvokeCallback(LoadResult<ILevel>.CreateFromException(ex));
                }
            }

            private void InvokeCallbackIfReady()
            {
                // Readiness is judged only by the bundle and grid; the tile effects and spawn
                // points are set together with the grid.
                if (mAssetBundle != null && mGameGrid != null)
                {
                    InvokeCallback(new LoadResult<ILevel>(
                        new Level(mLevelDataDefinition.LevelName, mGameGrid, mAssetBundle, new LevelStarter(mCoroutineService), mTileEffects, mSpawnPoints, mCoreSpawnPoints)));
                }
            }

            /// <summary>
            /// The first result wins, whether success or failure; every later call is ignored.
            /// </summary>
            private void InvokeCallback(LoadResult<ILevel> result)
            {
                // We check that here because we could try to call InvokeCallback twice if an error occurs during execution of OnGameGridLoaded().
                if (mCallbackInvoked)
                {
                    return;
                }

                mCallbackInvoked = true;

                if (!result.Succeeded && mAssetBundle != null)
                {
                    // The level load has failed; the bundle already loaded is not needed.
                    mAssetBundle.Unload(true);
                }

                // Note that it should technically not matter that this call being made at the wrong moment because we have a fixed execution
                // order for Unity's main thread determined by coroutines -> update -> tick -> render, but whatever.
                mCallback(result);
            }
        }

        #endregion
    }
}
