/*
 * Drives the loadout screen: the selected loadout as an observable, the content pool, open and
 * close notifications, and calls to start a match with the current loadout or go back to the world
 * map.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout {
    public interface ILoadoutScreenViewModel : IDisposable {
        IObservableValue<ISelectedLoadoutViewModel> SelectedLoadout { get; }
        IContentViewModelPool ContentViewModelPool { get; }
        void OnOpened();
        void OnClosed();
        void StartMatchWithCurrentLoadout();
        void BackToWorldMap();
    }
}
