/*
 * Backs the loading screen that hides scene changes, holding observable texts and an animation
 * flag for the UI to bind to. Its visibility is mirrored into the application's IsLoading flag.
 * Texts change through SetLoadingMenuText and SetLoadingTipText, and EnableWorldmapLoadingScreen
 * resets the text to the world map message before showing.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;


namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    /// <summary>
    /// A generic Loading Screen to hide scene changes.
    /// </summary>
    [IgnoreForCoverage]
    public class GenericLoadingScreenViewModel : AVisibilityControllableViewModel, IGenericLoadingScreenViewModel
    {
        private readonly ObservableString mLoadingMenuText = new ObservableString();
        private readonly ObservableString mLoadingTipMenuText = new ObservableString();
        private readonly ObservableBool mShowLoadingAnimation = new ObservableBool(true);
        private readonly IApplication mApplication;

        public GenericLoadingScreenViewModel(IApplication application)
        {
            mApplication = application;
            // Each visibility change is copied into IApplication.IsLoading, so the application
            // reports loading while this screen is shown.
            Visibility.ValueChanged += visible => mApplication.IsLoading = visible;
            SetLoadingMenuText(LOCA_LOADING_WORLDMAP, true);
        }

        public IObservableValue<string> LoadingMenuText => mLoadingMenuText;
        public IObservableValue<string> LoadingTipMenuText => mLoadingTipMenuText;
        public IObservableValue<bool> ShowLoadingAnimation => mShowLoadingAnimation;

        public void SetLoadingMenuText(string locaId, bool showLoadingAnimation)
        {
            mShowLoadingAnimation.Value = showLoadingAnimation;
            // An id for which IsEmpty holds is stored untranslated instead of being passed to
            // LocalizationManager.
            mLoadingMenuText.Value = locaId.IsEmpty() ? locaId : LocalizationManager.Translate(locaId);
        }

        public void SetLoadingTipText(string locaId)
        {
            mLoadingTipMenuText.Value = locaId.IsEmpty() ? locaId : LocalizationManager.Translate(locaId);
        }

        public const string LOCA_LOADING_WORLDMAP = "LoadingScreen.LoadingMessageId";

        public void EnableWorldmapLoadingScreen()
        {
            // When the screen is already visible, the method returns without touching the text, so
            // a message set while showing is kept.
            if (Visibility.Value == true)
            {
                return;
            }

            SetLoadingMenuText(LOCA_LOADING_WORLDMAP, true);
            Show();
        }
    }
}
