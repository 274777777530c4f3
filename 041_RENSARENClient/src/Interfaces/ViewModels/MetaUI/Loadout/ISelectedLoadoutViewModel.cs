/*
 * Describes a selected loadout as one ship slot plus lists of character and shell slots, all typed
 * to IContentViewModel.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout {
    public interface ISelectedLoadoutViewModel {
        ILoadoutSlotViewModel<IContentViewModel> Ship { get; }
		List<ILoadoutSlotViewModel<IContentViewModel>> Characters { get; }
		List<ILoadoutSlotViewModel<IContentViewModel>> Shells { get; }
    }
}
