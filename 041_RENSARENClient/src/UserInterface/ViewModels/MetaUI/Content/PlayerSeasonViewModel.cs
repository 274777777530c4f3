/*
 * Keeps the player's league standing for the current season on screen and keeps it current as
 * seasons change. The constructor takes the shared Elo and season-win values, then runs
 * OnSeasonStart. OnSeasonStart picks the active season, builds a score service for it and
 * schedules a delayed callback. The callback moves on to OnSeasonEnd, which in turn schedules the
 * next OnSeasonStart. Each score fetch ends in SetLeagueText, which writes tier, rank, rank text
 * and points into the bound observables. When the controller's season id differs from the current
 * season, Signup joins the league and starts the new season locally before refreshing.
 */
using System;
using System.Linq;

using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Time;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Metagameplay;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
	public sealed class PlayerSeasonViewModel : IPlayerSeasonViewModel, IDisposable
	{
		private readonly IAccountSystemCommunication mAccountSystemCommunication;
		private readonly ILeagueSeasonCalculator mLeagueSeasonCalculator;
		private readonly IUpdateDispatcher mUpdateDispatcher;
		private readonly League mCurrentLeague;
		private readonly IServiceFactory mServiceFactory;
		private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;
		private readonly IMetaGameplayController mMetaGameplayController;
		private readonly LeagueTierCalculator mLeagueTierCalculator;
		private readonly IAchievementServiceAdapter mAchievementServiceAdapter;


		/// <summary>
		/// Holds an observable variable representing the player's current league tier
		/// </summary>
		private readonly IObservableVariable<LeagueTier> mCurrentTier= new ObservableLeagueTier(); 

		/// <summary>
		/// Holds an observable variable representing the player's league points
		/// </summary>
		private readonly ObservableInt mLeaguePoints = new ObservableInt(0);

		/// <summary>
		/// Holds an observable variable representing the string of league points, which is bound to the UI
		/// </summary>
		private readonly ObservableString mRankText = new ObservableString("N/A");

		/// <summary>
		/// Holds the number of wins the player collected during the season
		/// </summary>
		private readonly IObservableValue<int> mWins = new ObservableInt(0);

		/// <summary>
		/// Holds the player's current rank, -1 if not set yet
		/// </summary>
		private readonly IObservableVariable<int> mRank = new ObservableInt(-1);

		public PlayerSeasonViewModel(IAccountSystemCommunication accountSystemCommunication, ILeagueSeasonCalculator leagueSeasonCalculator, 
			IAccountMetaDataViewModel accountMetaDataViewModel, IUpdateDispatcher updateDispatcher, League currentLeague, 
			IServiceFactory serviceFactory, IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter, 
			IMetaGameplayController metaGameplayController, LeagueTierCalculator leagueTierCalculator, IAchievementServiceAdapter achievementServiceAdapter, AchievementFeatureUnlockRequirement[] achievementFeatureUnlockRequirementData)
		{
			// mEloPoints must be set before OnSeasonStart runs, because a signup started from
			// there reads it when the join completes.
			mEloPoints = accountMetaDataViewModel.EloPoints;
			mWins = accountMetaDataViewModel.SeasonWins;
			mLeagueSeasonCalculator = leagueSeasonCalculator;
			mUpdateDispatcher = updateDispatcher;
			mCurrentLeague = currentLeague;
			mServiceFactory = serviceFactory;
			mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
			mMetaGameplayController = metaGameplayController;
			mLeagueTierCalculator = leagueTierCalculator;
			mAchievementServiceAdapter = achievementServiceAdapter;
			mAccountSystemCommunication = accountSystemCommunication;
			// OnSeasonStart creates mSeasonScoreService, so it must run before any RefreshScore.
			OnSeasonStart();
			RefreshScore();
		}

		private void SignupIfNecessary()
		{
			// When no season is active, CurrentSeason returns null and no signup is attempted.
			var currentSeason = mLeagueSeasonCalculator.CurrentSeason(mCurrentLeague, ATimeProvider.Current);
			if (currentSeason != null)
			{
				// A signup happens only when the controller's stored season id differs from the
				// active season, so a player already in this season is not joined again.
				if (mMetaGameplayController.SeasonId != currentSeason.Id)
					Signup();
			}
		}

		private void Signup()
		{
			var promise = mMetaGameplayCommunicationAdapter.RequestToJoinLeague();

			// A failed join is only logged; the displayed values and the controller's season stay
			// unchanged.
			promise.OnError(p => Logger.Info("Error on league signup: {0}", p.Error.Message));

			promise.Then(p =>
			{
				// The display is seeded right away from the points in the join response, before
				// the refreshed score arrives.
				RememberTier(p.Value);
				// The join tier is derived from the Elo score; its tier-up points seed the new
				// season.
				var joinTierId = mLeagueTierCalculator.GetLeagueJoinTierIdForEloScore(mEloPoints.Value);
				var tierUpPoints = mLeagueTierCalculator.GetTierUpPointsForTierId(joinTierId);
				var newLeagueSeason = mLeagueSeasonCalculator.CurrentSeason(mCurrentLeague, ATimeProvider.Current);
				mMetaGameplayController.StartNewSeason(newLeagueSeason.Id, tierUpPoints);
				RefreshScore();
			});
		}

		private void RememberTier(RequestToJoinLeagueResponse joinResponse)
		{
			// Tiers are sorted by lower bound, highest first, so the first tier whose bound the
			// points reach is the highest tier the player qualifies for. With bounds 0, 100 and
			// 250 and 180 points, tier 100 is chosen and 80 points are shown. If no bound is at or
			// below the points, First throws.
			var leagueTierIds = mCurrentLeague.Tiers
				.OrderByDescendingAotCompatible(s => s.LowerLeaguePointsBound);
			var currentLeagueTier = leagueTierIds.First(t => joinResponse.LeaguePoints >= t.LowerLeaguePointsBound);
			SetInitialLeagueData(currentLeagueTier, joinResponse.LeaguePoints - currentLeagueTier.LowerLeaguePointsBound);
		}

		private void OnSeasonStart()
		{
			// Between seasons the previous season stands in for the current one, so the score
			// service still has a season to work with.
			mCurrentSeason = mLeagueSeasonCalculator.CurrentSeason(mCurrentLeague, ATimeProvider.Current) ?? mLeagueSeasonCalculator.PreviousSeason(mCurrentLeague, ATimeProvider.Current);
			// When there is no next season, the current season is used instead.
			mNextSeason = mLeagueSeasonCalculator.NextSeason(mCurrentLeague, ATimeProvider.Current) ?? mLeagueSeasonCalculator.CurrentSeason(mCurrentLeague, ATimeProvider.Current) ;
			mSeasonScoreService = mServiceFactory.CreateScoreServiceForSeason(mCurrentSeason, mCurrentLeague.Tiers);
			// If the season is still running, the season end is scheduled. Once it is over, the
			// next season's start is scheduled instead, and that start calls OnSeasonStart again.
			if (mCurrentSeason.EndDate > ATimeProvider.Current.UtcNow)
				ScheduleUpdateTask(ref mSeasonEndScoreUpdateTask, mCurrentSeason.EndDate, OnSeasonEnd);
			else if (mNextSeason != null)
				ScheduleUpdateTask(ref mSeasonStartScoreUpdateTask, mNextSeason.StartDate, OnSeasonStart);
			RefreshScore();
			SignupIfNecessary();
		}

		/// <summary>
		/// Runs when the season end is reached and schedules the next OnSeasonStart at the start of
		/// mNextSeason.
		/// </summary>
		private void OnSeasonEnd()
		{
			ScheduleUpdateTask(ref mSeasonStartScoreUpdateTask, mNextSeason.StartDate, OnSeasonStart);
			RefreshScore();
		}

		private void ScheduleUpdateTask(ref DelayTask updateTask, DateTime executeAt, Action delayedTask)
		{
			// Any earlier task held in the same slot is aborted first, so at most one task per
			// slot is pending.
			DisposeUpdateTask(ref updateTask);
			var delta = (executeAt - ATimeProvider.Current.UtcNow).TotalSeconds;
			// One second is added so the callback lands after the boundary. A date 30 s ahead
			// gives a delay of 31 s.
			float updateTime = (float)delta + 1;
			updateTask = new DelayTask(updateTime, delayedTask);
			// A time that is already more than a second past still produces a task, but it is not
			// scheduled. It stays in the slot, where Dispose or the next scheduling call clears
			// it.
			if (updateTime > 0)
				mUpdateDispatcher.Schedule(updateTask);
		}

		[CanBeNull]
		private DelayTask mSeasonEndScoreUpdateTask;
		[CanBeNull]
		private DelayTask mSeasonStartScoreUpdateTask;

		private ISeasonScoreService mSeasonScoreService;

		private LeagueSeason mCurrentSeason;

		private LeagueSeason mNextSeason;

		private IObservableValue<int> mEloPoints;


		private void DisposeUpdateTask(ref DelayTask updateTask)
		{
			if (updateTask != null)
			{
				updateTask.Abort();
				updateTask = null;
			}
		}

		[Bind]
		public IObservableValue<LeagueTier> CurrentTier
		{
			get { return mCurrentTier; }
		}

		/// <summary>
		/// Gets an observable variable representing the season wins that are displayed in the UI
		/// </summary>
		[Bind]
		public IObservableValue<int> ObWins
		{
			get { return mWins; }
		}

		[Bind]
		public IObservableValue<int> Rank
		{
			get { return mRank; }
		}

		/// <summary>
		/// Gets an observable variable representing the league points that are displayed in the UI
		/// </summary>
		[Bind]
		public IObservableValue<int> ObLeaguePoints
		{
			get { return mLeaguePoints; }
		}

		/// <summary>
		/// Gets an observable variable representing the rank text that is displayed in the UI
		/// </summary>
		[Bind]
		public IObservableValue<string> ObRankText
		{
			get { return mRankText; }
		}

		/// <summary>
		/// Refreshes the score for the player right away
		/// </summary>
		public void RefreshScore()
		{
			var promise = new Promise<ScoreAndTier>();
			// The identity fetch is chained into the season score service's CurrentScore. The
			// resolved ScoreAndTier then goes to OnCurrentScoreLoaded.
			mAccountSystemCommunication.GetIdentity().FollowedBy(mSeasonScoreService.CurrentScore, promise, s => s);
			promise.Then(OnCurrentScoreLoaded);
		}

		public void SetInitialLeagueData(LeagueTier initialTier, int leaguePoints)
		{
			// A rank of -1 marks the rank as not known yet.
			SetLeagueText(initialTier, leaguePoints, -1);
		}

		private void OnCurrentScoreLoaded(IPromise<ScoreAndTier> promise)
		{
			var value = promise.Value;
			var score = value.Score;
			// A missing score leaves the previously displayed values in place.
			if (score == null)
				return;
			SetLeagueText(value.Tier, (int) score.Value, score.Rank);
		}

		private void SetLeagueText(LeagueTier leagueTier, int leaguePoints, int rank)
		{
			mCurrentTier.Value = leagueTier;
			mRank.Value = rank;
			mRankText.Value = rank.AsRank();
			mLeaguePoints.Value = leaguePoints;
		}

		/// <summary>
		/// Aborts and clears both pending season tasks, so neither callback fires after disposal.
		/// </summary>
		public void Dispose()
		{
			DisposeUpdateTask(ref mSeasonEndScoreUpdateTask);
			DisposeUpdateTask(ref mSeasonStartScoreUpdateTask);
		}
	}
}
