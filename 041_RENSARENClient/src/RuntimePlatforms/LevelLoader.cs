using System;
using System.IO;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using ProtoBuf;
using Level = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Level;
using RENSAREN.Client.Mission;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.RuntimePlatforms
{
    /// <summary>
    /// The campaign game's level loader: reads a level's asset bundle and its serialized grid data
    /// from the streaming assets and hands back the level once both are there. The online
    /// client's loader of the same name is RENSAREN.Client.Mission.LevelLoader.
    /// </summary>
    public class LevelLoader : ILevelLoader
    {
        private readonly ICoroutineService mCoroutineService;
        private readonly IStreamingAssetFileLoader mStreamingAssetFileLoader;
        private readonly bool mLoadAsynchronously;

        public LevelLoader(ICoroutineService coroutineService, IStreamingAssetFileLoader streamingAssetFileLoader, bool loadAsynchronously)
        {
            mCoroutineService = coroutineService;
            mStreamingAssetFileLoader = streamingAssetFileLoader;
            mLoadAsynchronously = loadAsynchronously;
        }

        public void LoadLevel(LevelDataDefinition levelDataDefinition, Action<LoadResult<IRuntimeLevel>> callback)
        {
            // A fresh state per call keeps results of concurrent loads for different levels apart.
            var loadingState = new LoadingState(levelDataDefinition, mCoroutineService, mLoadAsynchronously, callback);
            mStreamingAssetFileLoader.LoadAssetBundle(levelDataDefinition.AssetBundlePath, loadingState.OnAssetBundleLoaded);
            mStreamingAssetFileLoader.LoadBinary(levelDataDefinition.GridDataPath, loadingState.OnGameGridLoaded);
        }

        /// <summary>
        /// Turns the grid data into the level's data and calls back once, with the level or the
        /// first error.
        /// </summary>
        private class LoadingState : ALoadingState
        {
            private readonly Action<LoadResult<IRuntimeLevel>> mCallback;
            private ILevelData mLevelData;

            public LoadingState(LevelDataDefinition levelDataDefinition, ICoroutineService coroutineService, bool loadAsynchronously,
                Action<LoadResult<IRuntimeLevel>> callback)
                : base(levelDataDefinition, coroutineService, loadAsynchronously)
            {
                mCallback = callback;
            }

            protected override void Deserialize(LoadResult<byte[]> result)
            {
                using (var stream = new MemoryStream(result.Value))
                {
                    mLevelData = LevelData.CreateFromSerializableLevel(LevelDataDefinition.LevelName, Serializer.Deserialize<Level>(stream));
                }
            }

            protected override void InvokeSuccessCallback()
            {
                Invoke(new LoadResult<IRuntimeLevel>(new RuntimeLevel(mLevelData, AssetBundle, new SceneLoader(CoroutineService))));
            }

            protected override void InvokeErrorCallback(string error)
            {
                Invoke(LoadResult<IRuntimeLevel>.CreateErrorResult(error));
            }

            private void Invoke(LoadResult<IRuntimeLevel> result)
            {
                // The bundle and the grid may both fail; only the first outcome is reported.
                if (!IsCallbackInvoked())
                {
                    mCallback(result);
                }
            }
        }
    }
}
