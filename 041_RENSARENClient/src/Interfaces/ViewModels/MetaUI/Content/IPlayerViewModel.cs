using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    /// <summary>
    /// View model for the "client-player". Contains all the essential information about the client's in-app/meta-user profile,
    /// but nothing regarding his in-game character. 
    /// </summary>
    public interface IPlayerViewModel {
        IObservableValue<string> DisplayName { get; }
        IPlayerSeasonViewModel PlayerSeasonViewModel { get; }
    }
}
