/*
 * Build step that loads a level. Execute pauses the connection heartbeat and starts the level
 * loader. OnLevelLoaded resumes the heartbeat, fills the shared context with the level, grid and
 * tile effects, and then loads the level's scene with the following step as its completion
 * callback.
 */
using System;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Mission.ResourceLoading;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    using ILevelLoader = RENSAREN.Client.Interfaces.Mission.ILevelLoader;
    using LevelDataDefinition = RENSAREN.Client.Interfaces.Mission.LevelDataDefinition;
    public class LevelLoadingMissionBuildStep : AMissionBuildStep
    {
        private readonly ILevelLoader mLoader;
        private readonly LevelDataDefinition mLevelDataDefinition;

        #region Constructor

        public LevelLoadingMissionBuildStep(IMissionBuilderContext context, ILevelLoader levelLoader,
            LevelDataDefinition levelDataDefinition)
            : base(context)
        {
            mLoader = levelLoader;
            mLevelDataDefinition = levelDataDefinition;
        }

        #endregion

        #region Implementation of Interfaces.Mission.ResourceLoading.IMissionBuildStep

        public override void Execute()
        {
            // The heartbeat stays paused for the whole load; OnLevelLoaded resets and resumes it
            // on both success and failure.
            Context.ClientConnectionStateDispatcher.PauseHeartBeat();
            mLoader.LoadLevel(mLevelDataDefinition, OnLevelLoaded);
        }

        #endregion

        #region Event Callbacks

        private void OnLevelLoaded(UnityCommons.Interfaces.Utilities.LoadResult<ILevel> result)
        {
            Logger.Info("LevelLoadingMissionBuildStep.OnLevelLoaded(): Level {0} was loaded.", mLevelDataDefinition.AssetBundlePath);

            Context.ClientConnectionStateDispatcher.ResetAndResumeHeartBeat();

            // The load counts as failed if it is flagged unsuccessful or carries any non-empty
            // error text. On failure the error is only logged and OnFinishedCallback is never
            // called, so the build chain stops here.
            if (!result.Succeeded || !String.IsNullOrEmpty(result.Error))
            {
                Logger.Error("Error while loading level: {0}", result.Error);
            }
            else
            {
                Context.Level = result.Value;
                Context.Grid = result.Value.GameGrid;
                Context.TileEffects = result.Value.TileEffects;
                // The scene loads through the level's starter, and OnFinishedCallback fires only
                // after the scene is in place. SetFollowingState must therefore have been called
                // before Execute.
                result.Value.Load(OnFinishedCallback);
            }
        }

        #endregion
    }
}
