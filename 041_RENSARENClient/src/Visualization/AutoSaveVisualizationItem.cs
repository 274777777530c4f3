/*
 * Visualization step that performs an autosave through the savegame manager and reports itself
 * finished once the save ends, whether it succeeded or failed.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Client.Savegames;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Visualization
{
    public class AutoSaveVisualizationItem : AVisualizationItem
    {
        private readonly ISavegameManager mSavegameManager;
        private readonly SaveGameContext mSaveGameContext;
        private readonly bool mIsLevelStartSavegame;

        public AutoSaveVisualizationItem(
            ISavegameManager savegameManager,
            SaveGameContext saveGameContext,
            bool isLevelStartSavegame=false)
        {
            mSavegameManager = savegameManager;
            mSaveGameContext = saveGameContext;
            mIsLevelStartSavegame = isLevelStartSavegame;
        }

        public override void Execute()
        {
            // The finish callback is fetched before the save starts and is invoked from both the
            // success path and the error path, so a failed autosave still lets the item complete.
            Action callback = GetFinishCallback();

            mSavegameManager.SaveAuto(mSaveGameContext, mIsLevelStartSavegame).Then(p => OnAutosaveFinished(callback))
                .OnError(p => OnAutosaveFinished(callback));
        }

        private void OnAutosaveFinished(Action callback)
        {
            callback();
        }
    }
}
