/*
 * Presents league season state: current, previous and next seasons, tiers, current and next maps
 * with the next map's start time, and whether the season is valid. GetLeagueBoard returns a board
 * per tier, and ScheduleSeasonTransition takes a callback for the next season.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues {
    public interface ILeagueViewModel : IDisposable {
        LeagueSeason CurrentSeason { get; }
        IEnumerable<LeagueTier> Tiers { get; }
        ILeagueMapViewModel CurrentMap { get; }
        ILeagueMapViewModel NextMap { get; }
        LeagueSeason NextSeason { get; }
        LeagueSeason PreviousSeason { get; }
        DateTime NextMapStartTime { get; }
        IObservableValue<bool> IsValidSeason { get; }

        ILeagueBoardViewModel GetLeagueBoard(LeagueTier tier);
        void ScheduleSeasonTransition(Action onNextSeasonCallback);
    }
}
