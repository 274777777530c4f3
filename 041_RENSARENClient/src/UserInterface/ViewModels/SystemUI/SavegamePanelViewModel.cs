/*
 * Binds a savegame list for either the load screen or the save screen, picked by one of two static
 * factories; the private constructor fixes the list type and, for saving, the game context.
 * PopulateSavegameList clears the list and refills it when the manager's asynchronous listing
 * resolves, putting a new-save entry first on the save screen while below the limit. Saving,
 * deleting and the enabled check go through the savegame manager's promises, and a delete
 * refreshes the list. Dispose only sets a flag.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Savegames;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class SavegamePanelViewModel : ISavegamePanelViewModel, IDisposable
    {
        public IObservableVariable<bool> IsEnabled { get; } = new ObservableBool(false);
        public IObservableVariable<bool> AllSaveGamesAdded { get; } = new ObservableBool(false);
        public IObservableCollection<SavegameBrief> Savegames { get; } = new ObservableCollection<SavegameBrief>(new List<SavegameBrief>());

        private readonly SaveGameContext mCurrentGameContext;
        private readonly SavegameListType mListType;
        private readonly ISavegameManager mSavegameManager;
        /// <summary>
        /// Set by Dispose and checked only in PopulateSavegameList's callback, which then leaves
        /// the list unchanged.
        /// </summary>
        private bool mDisposed;

        private SavegamePanelViewModel(ISavegameManager savegameManager, SavegameListType listType, SaveGameContext currentGameContext)
        {
            mSavegameManager = savegameManager;
            mListType = listType;
            mCurrentGameContext = currentGameContext;
        }

        public void Dispose()
        {
            mDisposed = true;
        }
        

        public void PopulateSavegameList()
        {
            // Reset before the request so bindings see an incomplete list until the callback
            // finishes.
            AllSaveGamesAdded.Value = false;
            Savegames.Clear();
            mSavegameManager.PrepareSavegameList(mListType).Then(
                result =>
                {
                    Logger.Default.Info("SavegamePanelviewModel.PopulateSavegameList");
                    if (mDisposed)
                    {
                        // Because this is all started asynchronously this disposed-check is necessary :-(
                        return;
                    }
                    var savegames = result.Value;
                    if (mListType == SavegameListType.SaveGame)
                    {
                        // A limit of -1 means unlimited. With a limit of 10, nine saves still get
                        // the new-save entry, while ten are only logged.
                        if (mSavegameManager.MaxSavegames == -1 ||
                            savegames.Count() < mSavegameManager.MaxSavegames)
                        {
                            // The new-save entry is built from the current game, stamped with the
                            // current UTC time and given a localized display name.
                            var savegame = mSavegameManager.GetBriefFromCurrentGame(mCurrentGameContext);
                            savegame.SaveTime = DateTime.UtcNow;
                            savegame.CustomDisplayName = LocalizationManager.Translate("OptionsOverlayPanel.SaveGamePanel.NewSaveGame");
                            Savegames.Add(savegame);
                        }
                        else
                        {
                            Logger.Default.Info($"SavegamePanelviewModel.PopulateSavegameList: MaxSavegames reached: {savegames.Count()} / {mSavegameManager.MaxSavegames}");
                        }
                    }

                    // Existing saves follow the new-save entry in the order the manager returns
                    // them.
                    foreach (var brief in savegames)
                    {
                        Logger.Default.Debug($"SavegamePanelviewModel.PopulateSavegameList: {brief}");
                        Savegames.Add(brief);
                    }

                    // The new-save entry counts, so the save screen stays enabled even with no
                    // stored saves.
                    IsEnabled.Value = Savegames.Count > 0;
                    AllSaveGamesAdded.Value = true;
                });
        }

        public void UpdateIsEnable()
        {
            // Sets IsEnabled from HasSavegames alone, replacing any value PopulateSavegameList
            // set.
            mSavegameManager.HasSavegames().Then(action =>
                {
                    IsEnabled.Value = action.Value;
                });
        }

        public IPromise<Nothing> SaveGame(SavegameBrief brief)
        {
            // A panel built for loading has a null context, so saving from it logs an error and
            // returns an already resolved promise.
            if (mCurrentGameContext == null)
            {
                Logger.Default.Error($"{nameof(SavegamePanelViewModel)}.{nameof(SaveGame)}(): No game context to save!");
                return new Promise<Nothing>().Set(new Nothing());
            }
            else if (string.IsNullOrEmpty(brief.SavegamePath))
            {
                // An entry with an empty SavegamePath is written as a new save instead of
                // overwriting one.
                return mSavegameManager.SaveNew(mCurrentGameContext, string.Empty);
            }
            else
            {
                return mSavegameManager.SaveExisting(mCurrentGameContext, brief);
            }
        }

        public void DeleteSavegame(SavegameBrief brief)
        {
            // An entry without a path has no save on disk to delete, so only an error is logged.
            if (string.IsNullOrEmpty(brief.SavegamePath))
            {
                Logger.Default.Error($"{nameof(SavegamePanelViewModel)}.{nameof(SaveGame)}(): No save game to delete!");
                return;
            }
            // The list is rebuilt once the delete promise resolves.
            mSavegameManager.DeleteSavegame(brief).Then(result =>
            {
                PopulateSavegameList();
            });
        }

        public static SavegamePanelViewModel CreateForLoadGameDisplay(ISavegameManager savegameManager)
        {
            // The load display has no game context, so SaveGame on it never writes.
            return new SavegamePanelViewModel(savegameManager, SavegameListType.LoadGame, null);
        }

        public static SavegamePanelViewModel CreateForSaveGameDisplay(ISavegameManager savegameManager, SaveGameContext currentGameContext)
        {
            return new SavegamePanelViewModel(savegameManager, SavegameListType.SaveGame, currentGameContext);
        }
    }
}
