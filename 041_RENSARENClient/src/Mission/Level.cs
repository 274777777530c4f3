using System;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Client.Interfaces.Mission;
using UnityEngine;

namespace RENSAREN.Client.Mission
{
    /// <summary>
    ///     Represents a loaded level.
    ///     There is no such thing as an unloaded level.
    /// </summary>
    /// <remarks>
    ///     DONT MODIFY WITHOUT REVIEW
    /// </remarks>
    public class Level : ILevel, IDisposable
    {
        #region Fields

        #region Members

        private readonly String mName;
        private readonly IGameGrid mGameGrid;
        private readonly AssetBundle mAssetBundle;
        private readonly ILevelStarter mLevelStarter;

        #endregion

        #endregion

        #region Properties

        #region Implementation of ILevel

        public IEnumerable<SpawnPointDefinition> CoreSpawnPoints { get; private set; }
        public IEnumerable<TileEffectDefinition> TileEffects { get; private set; }
        public IEnumerable<SpawnPointDefinition> SpawnPoints { get; private set; }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Stores every argument as given without null checks, so a null grid or bundle only fails
        /// when it is used later.
        /// </summary>
        public Level(string name, IGameGrid gameGrid, AssetBundle assetBundle, ILevelStarter levelStarter, 
            IEnumerable<TileEffectDefinition> tileEffects, IEnumerable<SpawnPointDefinition> spawnPoints, 
            IEnumerable<SpawnPointDefinition> coreSpawnPoints)
        {
            mName = name;
            mGameGrid = gameGrid;
            mAssetBundle = assetBundle;
            mLevelStarter = levelStarter;
            CoreSpawnPoints = coreSpawnPoints;
            TileEffects = tileEffects;
            SpawnPoints = spawnPoints;
        }

        #endregion

        #region Methods

        #region Implementation of ILevel

        public IGameGrid GameGrid
        {
            get { return mGameGrid; }
        }

        public AssetBundle AssetBundle
        {
            get { return mAssetBundle; }
        }

        /// <summary>
        /// Hands the level name to the starter, which switches the Unity scene asynchronously and
        /// calls back once it has loaded.
        /// </summary>
        public void Load(Action callback)
        {
            mLevelStarter.Run(mName, callback);
        }

        #endregion

        /// <summary>
        /// Passing true also destroys objects created from the bundle, so nothing from this level
        /// may be used after Dispose.
        /// </summary>
        public void Dispose()
        {
            // NOTE: I tried calling UnloadUnusedAssets here and found out that it hogs the thread for quite some time even if no assets that were unloaded.
            //       Because of that I instead call it for every mission start directly, because usually there will be unused assets once a mission ended.
            mAssetBundle.Unload(true);
        }

        #endregion
    }
}
