/*
 * Holds the view models of one content kind in an observable collection, looks one up by its ulong
 * id, and exposes a promise that settles once loading is done.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IContentViewModelManager<TViewModel>
        where TViewModel : class, IContentViewModel {
        IObservableCollection<TViewModel> ViewModels { get; }
        IPromise<Nothing> Loaded { get; }
        TViewModel Get(ulong id);
    }
}
