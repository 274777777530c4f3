/*
 * Hands the match result to the mission end screen manager and shows the screen. The team IDs and
 * the completion flag are fixed at construction. SetData is called before Show so the screen has
 * this match's data when it appears.
 */
using RENSAREN.Client.Interfaces.UserInterface.MissionEndScreen;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.UnityCommons.Effects;
using System;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems
{
    public class ShowMissionEndScreenVisualizationItem : IVisualizationItem
    {
        private readonly IMissionEndScreenManager mMissionEndScreenManager;
        private readonly ulong mWinningTeamId;
        private readonly ulong mLosingTeamId;
        private readonly bool mWasMatchCompleted;

        public ShowMissionEndScreenVisualizationItem(IMissionEndScreenManager missionEndScreenManager, ulong winningTeamId, ulong losingTeamId, bool wasMatchCompleted)
        {
            mMissionEndScreenManager = missionEndScreenManager;
            mWinningTeamId = winningTeamId;
            mLosingTeamId = losingTeamId;
            mWasMatchCompleted = wasMatchCompleted;
        }

        public void Execute(Action callback)
        {
            mMissionEndScreenManager.SetData(mWinningTeamId, mLosingTeamId, mWasMatchCompleted);
            mMissionEndScreenManager.Show();
            // The callback runs as soon as Show returns, so this item completes without waiting
            // for the end screen to be closed.
            callback();
        }
    }
}
