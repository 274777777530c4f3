/*
 * Drives the shop scene: observable flags for the ship, character and shell categories, the
 * current content and a title. OpenShips and OpenCharacters switch category; no open call for
 * shells is declared.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Shop {
    public interface IShopSceneViewModel : IDisposable {
        IObservableVariable<bool> IsShipCategoryActive { get; }
        IObservableVariable<bool> IsCharacterCategoryActive { get; }
        IObservableVariable<bool> IsShellCategoryActive { get; }
        IObservableCollection<IContentViewModel> CurrentContent { get; }
        IObservableValue<string> Title { get; }
        void OpenShips();
        void OpenCharacters();
    }
}
