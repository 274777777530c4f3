/*
 * Declares a ranked progression dialog panel that is configured in a single SetData call.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.RankedProgressionDialogPanel
{
    using System;

    using RENSAREN.Client.Interfaces.UserInterface.LeagueProgressionPanel;
    using RENSAREN.Client.Interfaces.ViewModels.CombatUi;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.Wrapper;

    public interface IRankedProgressionDialogPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// It receives a callback that adds child panels at an anchor and one that removes and
        /// disposes them. It also receives an existing league progression panel, the reward screen
        /// state, the match outcome as isWon, and a nextAction callback.
        /// </summary>
        void SetData(Action<IUserInterfaceBase, IAnchorWrapper> addPanel, IRewardScreenStateViewModel rewardScreenStateViewModel, ILeagueProgressionPanel leagueProgressionPanel, Action nextAction, bool isWon, Action<IUserInterfaceBase> removeAndDisposePanel, IUIContext uiContext);
    }
}
