/*
 * Tooltip page for a character status. It writes the translated description as a single text row
 * under the panel's first stat anchor, built once in the constructor.
 */
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.Common;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class ItemDetailsCharacterStatus : AnItemDetailsPage
    {
        private ICharacterStatusViewModel mViewModel;
        private ItemInfoPanelView mView;

        public ItemDetailsCharacterStatus(ItemInfoPanelView view, ICharacterStatusViewModel viewModel)
        {
            mViewModel = viewModel;
            mView = view;

            Setup();
        }

        private void Setup()
        {
            CreateText(mView.AnchorStat_01, mViewModel.Description);
        }
    }
}
