/*
 * Gives the survival mode screen its leaderboard by asking the injected factory for a new
 * leaderboard view model on every call, keeping no state of its own.
 */
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues
{
    public sealed class SurvivalModeViewModel : ISurvivalModeViewModel
    {
        private readonly IMetaGameplayViewmodelFactory mViewModelFactory;

        public SurvivalModeViewModel(IMetaGameplayViewmodelFactory viewModelFactory)
        {
            mViewModelFactory = viewModelFactory;
        }

        public ISimpleLeaderBoardViewModel GetSurvivalModeLeaderBoard()
        {
            return mViewModelFactory.CreateSurvivalModeLeaderBoard();
        }
    }
}
