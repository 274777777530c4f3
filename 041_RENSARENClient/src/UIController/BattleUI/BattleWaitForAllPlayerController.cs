/*
 * Drives the turn indicator panel while the battle waits for the other players. Showing the panel
 * writes the translated wait message into its text, while hiding it only passes through to the
 * base controller and leaves the text as it was.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine.Assertions;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class BattleWaitForAllPlayerController : AnUIController
    {
        private readonly TurnIndicatorPanelView mTurnIndicatorPanel;

        public BattleWaitForAllPlayerController(TurnIndicatorPanelView turnIndicatorPanel) : base(turnIndicatorPanel.gameObject)
        {
            mTurnIndicatorPanel = turnIndicatorPanel;
        }

        public override void Show(bool active)
        {
            base.Show(active);

            if (active)
            {
                mTurnIndicatorPanel.Text.Text = LocalizationManager.Translate("Misc.WaitForOtherPlayer");
            }
        }
    }
}
