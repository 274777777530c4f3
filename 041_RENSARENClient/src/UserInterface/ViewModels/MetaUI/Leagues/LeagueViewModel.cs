/*
 * Presents one league to the UI. The season and map queries are recomputed on each read through
 * the season calculator and map calculator, and a bool observable records whether a season is
 * running. ScheduleSeasonTransition sets that flag at once and queues delay tasks on the update
 * dispatcher: one clears the flag when the current season ends, the other sets it and runs the
 * caller's callback when the next season starts. Each slot's old task is aborted and unscheduled
 * before a new one is queued, so repeated calls keep at most one task per slot, and Dispose
 * cancels both.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Time;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Metagameplay.Leagues;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues
{
    public sealed class LeagueViewModel : ILeagueViewModel
    {
        private readonly League mCurrentLeague;
        private readonly LeagueMapCalculator mMapCalculator;
        private readonly IMetaGameplayViewmodelFactory mViewModelFactory;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly ILeagueSeasonCalculator mLeagueSeasonCalculator;
        private readonly IChallengableViewModel mChallengableViewModel;
        private DelayTask mNextSeasonStartDelayTask;
        private DelayTask mCurrentSeasonEndDelayTask;
        private readonly IObservableVariable<bool> mIsValidSeason;

        public LeagueViewModel(League currentLeague, IEnumerable<IMapPresentationData> availableMaps,
            IUpdateDispatcher updateDispatcher, IMetaGameplayViewmodelFactory viewModelFactory,
            ILeagueSeasonCalculator leagueSeasonCalculator, IChallengableViewModel challengableViewModel)
        {
            mLeagueSeasonCalculator = leagueSeasonCalculator;
            mChallengableViewModel = challengableViewModel;
            mUpdateDispatcher = updateDispatcher;
            mCurrentLeague = currentLeague;
            mViewModelFactory = viewModelFactory;
            // The map calculator gets the time provider that is current at construction, while the
            // season properties look up ATimeProvider.Current again on every read.
            mMapCalculator = new LeagueMapCalculator(mCurrentLeague, ATimeProvider.Current, availableMaps,
                leagueSeasonCalculator);
            mIsValidSeason = new ObservableBool();
            mNextSeasonStartDelayTask = null;
            mCurrentSeasonEndDelayTask = null;
        }

        public LeagueSeason PreviousSeason
        {
            get { return mLeagueSeasonCalculator.PreviousSeason(mCurrentLeague, ATimeProvider.Current); }
        }

        public LeagueSeason CurrentSeason
        {
            get { return mLeagueSeasonCalculator.CurrentSeason(mCurrentLeague, ATimeProvider.Current); }
        }

        public ILeagueMapViewModel NextMap
        {
            // Queries the map for two seconds after NextMapStartTime, a date just past the
            // change-over; for example, a start at 12:00:00 is looked up at 12:00:02.
            get { return new LeagueMapViewModel(mMapCalculator.GetMapForDate(NextMapStartTime.AddSeconds(2))); }
        }

        public LeagueSeason NextSeason
        {
            get { return mLeagueSeasonCalculator.NextSeason(mCurrentLeague, ATimeProvider.Current); }
        }

        public ILeagueMapViewModel CurrentMap
        {
            get { return new LeagueMapViewModel(mMapCalculator.CurrentMap()); }
        }

        public DateTime NextMapStartTime
        {
            get { return mMapCalculator.CalculateNextMapStart(); }
        }

        public ILeagueBoardViewModel GetLeagueBoard(LeagueTier tier)
        {
            return mViewModelFactory.CreateLeagueBoard(this, tier);
        }

        public IObservableValue<bool> IsValidSeason
        {
            get { return mIsValidSeason; }
        }

        public IEnumerable<LeagueTier> Tiers
        {
            get { return mCurrentLeague.Tiers; }
        }

        public void ScheduleSeasonTransition(Action onNextSeasonCallback)
        {
            // CurrentSeason is evaluated here and again inside ScheduleCurrentSeasonEnd, and each
            // evaluation reads the current time.
            if (CurrentSeason == null)
            {
                mIsValidSeason.Value = false;
            }
            else
            {
                mIsValidSeason.Value = true;
                // The end-of-season callback is empty, so when the current season ends only the
                // flag changes to false.
                ScheduleCurrentSeasonEnd(() => { });
            }
            // This runs whether or not a current season exists, so the caller's callback fires
            // only when the next season starts.
            if (NextSeason != null)
                ScheduleNextSeasonStart(onNextSeasonCallback);
        }

        public void Dispose()
        {
            DisposeSeasonUpdateTask(ref mNextSeasonStartDelayTask);
            DisposeSeasonUpdateTask(ref mCurrentSeasonEndDelayTask);
        }

        private void ScheduleNextSeasonStart(Action onNextSeasonCallback)
        {
            DisposeSeasonUpdateTask(ref mNextSeasonStartDelayTask);
            mNextSeasonStartDelayTask = ScheduleSeasonValidUpdateTask(NextSeason.StartDate,
                () => SetSeasonValid(true, onNextSeasonCallback));
        }

        private void ScheduleCurrentSeasonEnd(Action task)
        {
            DisposeSeasonUpdateTask(ref mCurrentSeasonEndDelayTask);
            mCurrentSeasonEndDelayTask = ScheduleSeasonValidUpdateTask(CurrentSeason.EndDate,
                () => SetSeasonValid(false, task));
        }

        private DelayTask ScheduleSeasonValidUpdateTask(DateTime executionDate, Action task)
        {
            // The delay is the seconds from now until the execution date, as a float; an end date
            // 90 seconds ahead gives a delay of 90.
            DelayTask delayTask = new DelayTask((float) (executionDate - ATimeProvider.Current.UtcNow).TotalSeconds,
                task);
            mUpdateDispatcher.Schedule(delayTask);
            return delayTask;
        }

        /// <summary>
        /// The flag is set before the callback runs, so the callback already sees the new value.
        /// </summary>
        private void SetSeasonValid(bool valid, Action callback)
        {
            mIsValidSeason.Value = valid;
            callback();
        }

        /// <summary>
        /// Taking the field by ref lets this clear the field itself, so later calls and Dispose
        /// skip slots that are already empty.
        /// </summary>
        private void DisposeSeasonUpdateTask(ref DelayTask delayTask)
        {
            if (delayTask != null)
            {
                delayTask.Abort();
                mUpdateDispatcher.Unschedule(delayTask);
                delayTask = null;
            }
        }
    }
}
