/*
 * Describes one content item leaving the rotation with its icon and dismissal texts, plus an
 * observable score value that can be replaced through its setter.
 */
using Dalvevio.Shop.Shared.DataTransferObjects;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content
{
    public interface IRotationLeaveItemViewModel {
        ObservableInt ScoreValue { get; set; }
        IContentViewModel ContentViewModel { get; }
        string CharacterIcon { get; set; }
        string DismissalTitle { get; set; }
        string DismissalDescription { get; set; }
    }
}
