/*
 * Sets the loading screen message to a localized string once, at construction. The view model is
 * stored but not bound to anything here.
 */
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace RENSAREN.Client.UIController.MenuUI
{
    public class LoadingPanelController : AnUIController
    {
        private readonly LoadingScreenView mView;
        private readonly IGenericLoadingScreenViewModel mViewModel;

        public LoadingPanelController(LoadingScreenView view, IGenericLoadingScreenViewModel viewModel) : base(view.gameObject)
        {
            mView = view;
            mViewModel = viewModel;
            
            view.Message.Text = LocalizationManager.Translate("LoadingScreen.LoadingMessageId");
        }
    }
}
