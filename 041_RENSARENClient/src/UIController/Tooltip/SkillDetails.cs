/*
 * Fills the tooltip details for a skill with one text entry under AnchorStat_01 holding the
 * resolved skill description, recorded in the base page's game object list.
 */
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class SkillDetails : AnItemDetailsPage
    {
        public SkillDetails(ItemInfoPanelView view, ISkillViewModel viewModel)
        {
            mViewModel = viewModel;
            mView = view;
            Setup();
        }

        private void Setup()
        {
            ItemInfoTextEntryView view = new ItemInfoTextEntryView();
            // A skill without a description shows an empty entry instead of calling Resolve on
            // null.
            view.Text.Text = mViewModel.SkillDefinition.Description !=null ? mViewModel.SkillDefinition.Description.Resolve() : "";
            view.gameObject.transform.SetParent(mView.AnchorStat_01, false);
            mGameObjects.Add(view.gameObject);
        }

        private ISkillViewModel mViewModel;
        private ItemInfoPanelView mView;
    }
}
