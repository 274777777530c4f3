/*
 * Chooses the client's master image by id, resets it to a default or refreshes it, and publishes
 * its path as an observable string for binding.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IClientMasterImageViewModel {
        void SetMasterImage(long imageId);
        void RefreshMasterImage();
        IObservableValue<string> MasterImagePath { get; }
        void SetDefaultMasterImage();
    }
}
