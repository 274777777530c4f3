/*
 * Fills the tooltip details for a UI element with its description as one text line under
 * AnchorStat_01, created through the base page's CreateText helper.
 */
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class UIElementDetails : AnItemDetailsPage
    {
        public UIElementDetails(ItemInfoPanelView view, IUIElementViewModel viewModel)
        {
            mViewModel = viewModel;
            mView = view;
            Setup();
        }

        private void Setup()
        {
            CreateText(mView.AnchorStat_01, mViewModel.Description);
        }

        private IUIElementViewModel mViewModel;
        private ItemInfoPanelView mView;
    }
}
