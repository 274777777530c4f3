/*
 * Declares the savegame panel: observable enabled and all-added flags and a collection of savegame
 * briefs. It has calls to fill the list, refresh the enabled flag, and save or delete a brief.
 * SaveGame returns a promise.
 */
#region Using Directives

using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Savegames;
using Dalvevio.Unity.NGUI.DataBinding;
using System;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface ISavegamePanelViewModel : IDisposable
    {
        IObservableVariable<bool> IsEnabled { get; }
        IObservableVariable<bool> AllSaveGamesAdded { get; }
        IObservableCollection<SavegameBrief> Savegames { get; }

        void PopulateSavegameList();
        void UpdateIsEnable();
        IPromise<Nothing> SaveGame(SavegameBrief brief);
        void DeleteSavegame(SavegameBrief brief);
    }
}
