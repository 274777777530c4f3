/*
 * Extends content items with a description, whether the image is currently set, and whether it
 * should be visible.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IMasterImageContentViewModel : IContentViewModel {
        string Description { get; }
        IObservableValue<bool> IsCurrentlySet { get; }
        bool ShouldBeVisible { get; }
	}
}
