/*
 * Creates an auto-save listener for the loaded level, unless the level disallows autosave, and
 * records how the level was entered. The interval is chosen by map type. The snapshot storage's
 * filename decides whether this counts as a savegame load or a restart. The listener is added as a
 * turn phase listener and is also stored on the gameworld.
 */
using System;
using RENSAREN.Client.Savegames;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    /// <summary>
    ///     A mission build step that creates the auto saver and registers it as turn phase listener of the simulation.
    /// </summary>
    public class EnableAutoSaverMissionBuildStep : Mission.AMissionBuildStep
    {
        /// <summary>
        /// This interval is passed to AutoSaveListener: 1 on the world map, 5 on any other level.
        /// </summary>
        private const int WORLDMAP_AUTOSAVE_INTERVAL = 1;
        private const int BATTLEMAP_AUTOSAVE_INTERVAL = 5;

        public EnableAutoSaverMissionBuildStep(Mission.MissionBuilderContext context) : base(context)
        {
        }

        /// <summary>
        ///     Executes the current build step.
        /// </summary>
        public override void Execute()
        {
            Logger.Default.Info(string.Format("{0}.{1}(): ", nameof(EnableAutoSaverMissionBuildStep), nameof(Execute)));

            // With autosave disallowed, no listener is created, and this step does not set the
            // gameworld's loaded flag, restarted flag or AutoSaveListener.
            if (!Context.Level.DisallowAutosave)
            {
                IGameworldInstance gameworld = Context.GameworldController.Gameworld;
                var autoSaveInterval = gameworld.LevelInformations.IsWorldMap
                    ? WORLDMAP_AUTOSAVE_INTERVAL
                    : BATTLEMAP_AUTOSAVE_INTERVAL;

                // A storage named "LevelStart" never counts as a savegame load, even with the
                // GameWasLoadedFromSavegame entry. It sets the restarted flag instead.
                var currentLevelLoadedFromSavegame =
                    Context.SnapshotStorage.Contains<GameWasLoadedFromSavegame>() &&
                    Context.SnapshotStorage.Filename != "LevelStart";
                // The fourth argument is true unless the level came from a savegame, and the fifth
                // is true for "LevelStart", so the two are never both false when the entry is
                // missing.
                var autoSaveListener = new AutoSaveListener(gameworld, Context.SavegameManager,
                    new SaveGameContext(gameworld.MetaSystemsContext, Context.Result, Context.MultiplayerManager),
                    autoSaveInterval,
                    !currentLevelLoadedFromSavegame, Context.SnapshotStorage.Filename == "LevelStart");
                gameworld.Simulation.AddTurnPhaseListener(autoSaveListener);
                gameworld.CurrentLevelLoadedFromSavegame.Value = currentLevelLoadedFromSavegame;
                gameworld.CurrentLevelWasRestarted.Value = (Context.SnapshotStorage.Filename == "LevelStart");
                gameworld.AutoSaveListener = autoSaveListener;
            }

            OnFinishedCallback();
        }
    }
}
