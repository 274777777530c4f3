/*
 * Declares a loading screen with observable main text, tip text and animation flag. Both text
 * setters take a locaId, and the main one also sets the animation flag.
 * EnableWorldmapLoadingScreen is a separate call with no arguments.
 */
#region Using Directives

using Dalvevio.Unity.NGUI.DataBinding;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IGenericLoadingScreenViewModel : IVisibilityControllableViewModel
    {
        IObservableValue<string> LoadingMenuText { get; }
        IObservableValue<string> LoadingTipMenuText { get; }
        IObservableValue<bool> ShowLoadingAnimation { get; }

        void SetLoadingMenuText(string locaId, bool showLoadingAnimation);
        void SetLoadingTipText(string locaId);

        void EnableWorldmapLoadingScreen();
    }
}
