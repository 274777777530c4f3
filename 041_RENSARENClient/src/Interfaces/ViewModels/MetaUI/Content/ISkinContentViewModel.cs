/*
 * A content item that is a skin, with the skin data used to present it.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface ISkinContentViewModel : IContentViewModel {
        ISkinData SkinPresentationData { get; }
    }
}
