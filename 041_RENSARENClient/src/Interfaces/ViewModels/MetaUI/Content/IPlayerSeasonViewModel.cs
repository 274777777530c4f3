/*
 * Tracks the player's league season as observables for tier, wins, league points, rank and rank
 * text. SetInitialLeagueData seeds tier and points, and RefreshScore asks for an update.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IPlayerSeasonViewModel {
        IObservableValue<LeagueTier> CurrentTier { get; }
        IObservableValue<int> ObWins { get; }
        IObservableValue<int> ObLeaguePoints { get; }
        IObservableValue<string> ObRankText { get; }
        /// <summary>
        /// Rank is an integer; ObRankText holds the text shown for it.
        /// </summary>
        IObservableValue<int> Rank { get; }

        void RefreshScore();
        void SetInitialLeagueData(LeagueTier initialTier, int leaguePoints);
    }
}
