/*
 * Extends content items that can wear skins: the default skin data, all skins, the current skin as
 * an observable, and the skin chosen for the loadout. SetCurrentSkin changes the current skin.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using Dalvevio.Unity.NGUI.DataBinding;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface ISkinnableContentViewModel : IContentViewModel {
        void SetCurrentSkin(ISkinContentViewModel skinContentViewModel);
        ISkinData DefaultSkinData { get; }
        IEnumerable<ISkinContentViewModel> Skins { get; }
        IObservableValue<ISkinContentViewModel> CurrentSkin { get; }
        IObservableVariable<ISkinContentViewModel> LoadoutSkin { get; }
    }
}
