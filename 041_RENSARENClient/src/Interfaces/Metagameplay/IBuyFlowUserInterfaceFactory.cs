/*
 * Creates the UI pieces of a purchase flow: the hard-currency shop, a thank-you dialog, a titled
 * progress scene and a notification built from a view model. Only CreateNotification returns
 * nothing.
 */
using RENSAREN.Client.Interfaces.UserInterface.HardCurrencyScene;
using RENSAREN.Client.Interfaces.UserInterface.LeagueTierScene;
using RENSAREN.Client.Interfaces.UserInterface.ThankYouDialogScene;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IBuyFlowUserInterfaceFactory
    {
        IHardCurrencyScene CreateHardCurrencyShop();
        IThankYouDialogScene CreateThankYou();

        void CreateNotification(ViewModels.IOkDialogViewModel viewModel);

        IActionInProgressScene CreateActionInProgressScene(string title);
    }
}
