/*
 * Fills the tooltip details for a rebel squad with one text line under AnchorStat_03, using the
 * deployment hint's value read once at construction.
 */
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class RebelSquadDetails : AnItemDetailsPage
    {
        public RebelSquadDetails(ItemInfoPanelView view, IRebelSquadViewModel viewModel)
        {
            mViewModel = viewModel;
            mView = view;
            Setup();
        }

        private void Setup()
        {
            CreateText(mView.AnchorStat_03, mViewModel.DeploymentHint.Value);
        }

        private IRebelSquadViewModel mViewModel;
        private ItemInfoPanelView mView;
    }
}
