/*
 * Shows the reward dialog panel as one step of the mission end screens. Show fetches the panel
 * from the shared scene and hands it match statistics, the reward view model, the win flag, the
 * matches-played panel, a continue handler and the UI context, then opens it. The continue handler
 * forwards clicks to the base class's continue handling. Hide closes both panels, and Dispose
 * releases the reward panel.
 */
namespace RENSAREN.Client.UserInterface.MissionEndScreen
{
    using System;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.RewardDialogPanel;
    using RENSAREN.Client.Interfaces.UserInterface.MissionEndScene;
    using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
    using RENSAREN.Client.UserInterface.RewardDialogPanel;
    using Dalvevio.Unity.Audio;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

    internal class RewardScreenState : AMissionEndScreenState
    {
        private readonly IMatchStatisticsProvider mMatchStatisticsProvider;
        private IRewardDialogPanel mRewardDialogPanel;
        private readonly IRewardScreenStateViewModel mRewardScreenStateViewModel;
        private readonly bool mIsRankedMatch;
        private readonly bool mIsWon;
        private readonly IUIContext mUiContext;

        public RewardScreenState(IMissionEndScene missionEndSceneLogic, Action continueAction, IMatchStatisticsProvider matchStatisticsProvider, IRewardScreenStateViewModel rewardScreenStateViewModel, bool isRankedMatch, bool isWon, IUIContext uiContext) : base(missionEndSceneLogic, continueAction)
        {
            mRewardScreenStateViewModel = rewardScreenStateViewModel;
            mIsRankedMatch = isRankedMatch;
            mIsWon = isWon;
            mUiContext = uiContext;
            mMatchStatisticsProvider = matchStatisticsProvider;
        }

        public override void Show()
        {
            // The IsShown guard keeps a repeated Show from fetching and filling the panel again.
            if (IsShown)
                return;

            base.Show();
            mRewardDialogPanel = MissionEndSceneLogic.GetRewardDialogPanel();

            mRewardDialogPanel.SetData(
                mMatchStatisticsProvider,
                mRewardScreenStateViewModel,
                mIsWon,
                MissionEndSceneLogic.GetMatchesPlayedDialogPanel(),
                OnContinue,
                mIsRankedMatch,
                mUiContext);

            mRewardDialogPanel.Show();
            IsShown = true;
        }

        private void OnContinue(ILogicElement logicElement, MouseActionEventArgs mouseActionEventArgs)
        {
            OnContinueButtonClick(logicElement, mouseActionEventArgs);
        }

        /// <summary>
        /// Uses the panel fetched in Show, so Show must have run first; the matches-played panel is
        /// fetched again from the scene to hide it.
        /// </summary>
        public override void Hide()
        {
            mRewardDialogPanel.Hide();
            MissionEndSceneLogic.GetMatchesPlayedDialogPanel().Hide();
        }

        public override void Dispose()
        {
            if (mRewardDialogPanel != null)
            {
                mRewardDialogPanel.Dispose();
                mRewardDialogPanel = null;
            }

            // Runs whether or not a panel was created.
            CommentatorFactory.Instance.ShutUp();
        }
    }
}
