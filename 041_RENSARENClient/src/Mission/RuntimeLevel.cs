/*
 * Combines a level's parsed data with its asset bundle and a scene loader. The data properties
 * pass straight through to the level data, while Load and Unload handle the Unity side. Load
 * starts one scene load per scene in the bundle plus a fixed portrait scene, counts completions in
 * a counter captured by a closure, and after the last one releases the bundle data and calls back.
 * Unload passes true to the bundle wrapper's Unload.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using RENSAREN.UnityCommons.Wrapper;

namespace RENSAREN.Client.Mission
{
    public class RuntimeLevel : IRuntimeLevel
    {
        private readonly IAssetBundle mAssetBundle;
        private readonly ILevelData mLevelData;
        private readonly ISceneLoader mSceneLoader;

        /// <summary>
        /// Unload checks the bundle for null, but Load uses it without a check, so a level that
        /// will be loaded needs a non-null bundle.
        /// </summary>
        public RuntimeLevel(ILevelData levelData, IAssetBundle assetBundle, ISceneLoader sceneLoader)
        {
            mLevelData = levelData;
            mAssetBundle = assetBundle;
            mSceneLoader = sceneLoader;
        }

        public void Unload()
        {
            // The null check lets a level built without a bundle be unloaded without error.
            if (mAssetBundle != null)
            {
                mAssetBundle.Unload(true);
            }
        }

        /// <summary>
        /// This property and all the ones down to StartAudioEvents read from mLevelData on every
        /// access, so they return whatever that object returns at the time.
        /// </summary>
        public IGameGrid Grid
        {
            get
            {
                return mLevelData.Grid;
            }
        }

        public string Name
        {
            get
            {
                return mLevelData.Name;
            }
        }

        public IEnumerable<ISpawnmanagerDefinition> SpawnManagerDefinitions
        {
            get
            {
                return mLevelData.SpawnManagerDefinitions;
            }
        }

        public TeamVictoryConditions[] VictoryConditions
        {
            get
            {
                return mLevelData.VictoryConditions;
            }
        }

        public MovementTriggerDefinition[] MovementTriggerDefinitions
        {
            get
            {
                return mLevelData.MovementTriggerDefinitions;
            }
        }

        public TeamDefinition[] TeamDefinitions
        {
            get
            {
                return mLevelData.TeamDefinitions;
            }
        }

        public TickTriggerDefinition[] TickTriggerDefinitions
        {
            get
            {
                return mLevelData.TickTriggerDefinitions;
            }
        }

        public IAreaOfInterestDefinition[] AreaOfInterestDefinitions
        {
            get
            {
                return mLevelData.AreaOfInterestDefinitions;
            }
        }

        public TriggerScriptDefinition[] TriggerScriptDefinitions
        {
            get
            {
                return mLevelData.TriggerScriptDefinitions;
            }
        }

        public bool IsWorldMap
        {
            get
            {
                return mLevelData.IsWorldMap;
            }
        }

        public bool WholeMapVisible
        {
            get
            {
                return mLevelData.WholeMapVisible;
            }
        }

        public InteractiveObjectDefinition[] InteractiveObjects
        {
            get
            {
                return mLevelData.InteractiveObjects;
            }
        }

        public WorldObjectDefinition[] WorldObjects
        {
            get
            {
                return mLevelData.WorldObjects;
            }
        }

        public bool DisallowAutosave
        {
            get
            {
                return mLevelData.DisallowAutosave;
            }
        }

        public BattleObjectiveStateComponent[] BattleObjectives
        {
            get
            {
                return mLevelData.BattleObjectives;
            }
        }

        public NamedAreaDefinition[] NamedAreas
        {
            get
            {
                return mLevelData.NamedAreas;
            }
        }

        public string[] EndAudioEvents
        {
            get
            {
                return mLevelData.EndAudioEvents;
            }
        }

        public string[] StartAudioEvents
        {
            get
            {
                return mLevelData.StartAudioEvents;
            }
        }

        public void Load(Action callback)
        {
            var scenePaths = mAssetBundle.AssetBundle.GetAllScenePaths();
            // The count is one more than the number of scenes because the portrait render scene is
            // loaded too; a bundle with 3 scenes waits for 4 callbacks.
            var levelsToLoadCount = scenePaths.Length + 1;
            var levelsLoaded = 0;

            // Each load callback increments the captured counter. Only the call that reaches the
            // total releases the bundle and invokes callback, so callback runs once, provided
            // every load reports back.
            Action levelLoaded = delegate
            {
                if (++levelsLoaded == levelsToLoadCount)
                {
                    // Unity's AssetBundle.Unload(false) frees the bundle's own data but keeps the
                    // objects already loaded from it, so the opened scenes stay intact.
                    mAssetBundle.AssetBundle.Unload(false);
                    callback();
                }
            };

            // Asks Unity to release assets that are no longer referenced before the new scenes
            // arrive.
            Resources.UnloadUnusedAssets();

            for (var i = 0; i < scenePaths.Length; ++i)
            {
                // Scene names come from the bundle's scene paths, e.g.
                // "Assets/Levels/Forest.unity" becomes "Forest".
                var levelName = Path.GetFileNameWithoutExtension(scenePaths[i]);

                // The first scene loads in single mode and replaces the open scenes; later scenes
                // are added on top of it.
                if (i == 0)
                {
                    mSceneLoader.Load(levelName, levelLoaded);
                }
                else
                {
                    mSceneLoader.LoadAdditive(levelName, levelLoaded);
                }
            }

            // This scene is always added last and counts toward levelsToLoadCount, so callback
            // waits for it too. If the bundle has no scenes, this is the only load, and it is
            // additive.
            mSceneLoader.LoadAdditive("PortraitRenderScene", levelLoaded);
        }

        /// <summary>
        /// Does nothing; the bundle is released only through Unload and at the end of Load.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
