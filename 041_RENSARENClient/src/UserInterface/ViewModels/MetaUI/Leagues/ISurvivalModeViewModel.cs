/*
 * View model contract with one method that returns the survival mode leaderboard as an
 * ISimpleLeaderBoardViewModel.
 */
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues
{
    public interface ISurvivalModeViewModel
    {
        ISimpleLeaderBoardViewModel GetSurvivalModeLeaderBoard();
    }
}
