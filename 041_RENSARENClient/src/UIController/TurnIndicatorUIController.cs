/*
 * Shows the turn indicator panel and, each time it is shown, fills its text with the translated
 * enemy-turn message; hiding leaves the text as it was.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace RENSAREN.Client.UIController
{
    public class TurnIndicatorUIController : AnUIController
    {
        #region Variables

        private ISelection mSelection;
        private TurnIndicatorPanelView mTurnIndicatorPanel;
        private IMissionViewModel mViewModel;

        #endregion

        #region Construction

        public TurnIndicatorUIController(TurnIndicatorPanelView turnIndicatorPanel, IMissionViewModel viewModel)
            : base(turnIndicatorPanel.gameObject)
        {
            mViewModel = viewModel;
            mTurnIndicatorPanel = turnIndicatorPanel;
            // The selection is read from the view model once, at construction.
            mSelection = mViewModel.Selection;
        }

        #endregion

        #region Overrides

        public override void Show(bool active)
        {
            base.Show(active);

            if (active)
            {
                // Translated again on every show, passing an empty argument array.
                mTurnIndicatorPanel.Text.Text = LocalizationManager.Translate("Misc.EnemyTurn", new object[0]);
            }
        }



        #endregion
    }
}
