/*
 * Holds the shop catalogue entries joining the rotation as a settable list.
 */
using System.Collections.Generic;
using Dalvevio.Shop.Shared.DataTransferObjects;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IRotationJoinViewModel {
        List<CatalogueEntryDto> Items { get; set; }
    }
}
