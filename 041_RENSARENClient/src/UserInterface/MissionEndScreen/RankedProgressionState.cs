namespace RENSAREN.Client.UserInterface.MissionEndScreen
{
    using System;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.MissionEndScene;
    using RENSAREN.Client.Interfaces.UserInterface.RankedProgressionDialogPanel;
    using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
    using RENSAREN.Client.UserInterface.LeagueProgressionPanel;

    /// <summary>
    /// The first mission end screen: the scene's ranked progression dialog with a new league
    /// progression panel, which the dialog places and later releases through the scene. Its continue
    /// button moves the sequence on. A match that gave no league points skips it.
    /// </summary>
    internal class RankedProgressionState : AMissionEndScreenState
    {
        private readonly IRewardScreenStateViewModel mRewardScreenStateViewModel;
        private readonly bool mIsWon;
        private readonly IUIContext mUiContext;
        private IRankedProgressionDialogPanel mRankedProgressionDialogPanel;

        public RankedProgressionState(IMissionEndScene missionEndSceneLogic, Action continueAction, IRewardScreenStateViewModel rewardScreenStateViewModel, bool isWon, IUIContext uiContext) : base(missionEndSceneLogic, continueAction)
        {
            mRewardScreenStateViewModel = rewardScreenStateViewModel;
            mIsWon = isWon;
            mUiContext = uiContext;
        }

        public override void Show()
        {
            // A repeated Show returns early instead of setting up the dialog again.
            if (IsShown)
                return;

            if (!mRewardScreenStateViewModel.HasLeaguePointsReward())
            {
                OnContinueButtonClick(null, null);
                return;
            }

            base.Show();
            mRankedProgressionDialogPanel = MissionEndSceneLogic.RankedProgressionDialogPanel;
            mRankedProgressionDialogPanel.SetData(
                MissionEndSceneLogic.AddPanel,
                mRewardScreenStateViewModel,
                new LeagueProgressionPanelLogic(null),
                () => OnContinueButtonClick(null, null),
                mIsWon,
                MissionEndSceneLogic.RemoveAndDisposePanel,
                mUiContext);
            mRankedProgressionDialogPanel.Show();
            IsShown = true;
        }

        public override void Hide()
        {
            if (mRankedProgressionDialogPanel != null)
                mRankedProgressionDialogPanel.Hide();
        }

        /// <summary>
        /// The dialog belongs to the scene, which disposes it with its other panels.
        /// </summary>
        public override void Dispose()
        {
            mRankedProgressionDialogPanel = null;
        }
    }
}
