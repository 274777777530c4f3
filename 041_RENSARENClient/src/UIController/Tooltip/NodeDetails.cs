/*
 * Fills the tooltip's details area for a node with a single text entry holding the node's
 * description. The entry is placed under AnchorStat_01 and recorded in the base page's game object
 * list.
 */
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class NodeDetails : AnItemDetailsPage
    {
        public NodeDetails(ItemInfoPanelView view, INodeViewModel viewModel)
        {
            mViewModel = viewModel;
            mView = view;
            Setup();
        }

        private void Setup()
        {
            var view = new ItemInfoTextEntryView();
            view.Text.Text = mViewModel.NodeDescription;
            view.gameObject.transform.SetParent(mView.AnchorStat_01, false);
            mGameObjects.Add(view.gameObject);
        }

        private INodeViewModel mViewModel;
        private ItemInfoPanelView mView;
    }
}
