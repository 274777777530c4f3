using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.ContentChallengePanel;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Timing;
namespace RENSAREN.Client.UserInterface.ReceivedChallengesDialogPanel
{
    public partial class ReceivedChallengesDialogPanelLogic
    {
        /// <summary>
        /// One row per incoming challenge. The row is added to the table before SetData is called
        /// on it; the template binding hands the returned row back to OnChallengeRemoved.
        /// </summary>
        private IUserInterfaceBase OnChallengeAdded(IIncomingChallengeRequestViewModel challenge, int parameter)
        {
            ContentChallengePanelLogic panelLogic = new ContentChallengePanelLogic(null);
            ContentTable.Add(panelLogic);
            panelLogic.SetData(challenge, mUiContext.ErrorView);
            RepositionTable();
            return panelLogic;
        }

        private void OnChallengeRemoved(IUserInterfaceBase panel)
        {
            ContentTable.Remove(panel);
            panel.Dispose();
            RepositionTable();
        }

        /// <summary>
        /// Repositions right away and once more after a short delay, as a new row may not have its
        /// final size right after being added. Failures are only logged so the dispatcher keeps
        /// running.
        /// </summary>
        private void RepositionTable()
        {
            ContentTable.Reposition();
            mUiContext.UpdateDispatcher.Schedule(new DelayTask(REPOSITION_DELAY_IN_SECONDS, () =>
            {
                try
                {
                    ContentTable.Reposition();
                }
                catch (Exception e)
                {
                    Logger.Warning("ReceivedChallengesDialogPanelLogic.RepositionTable(): An exception occured: {0}:\n{1}\n----------- StackTrace -----------\n{2}", e.GetType(), e.Message, e.StackTrace);
                }
            }));
        }
    }
}
