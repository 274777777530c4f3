/*
 * Shows one page of a league tier's leaderboard. PopulatePage asks the season score service for
 * one entry beyond the page, then looks up the players behind the scores. Once both results are
 * back, the observable Entries collection is refilled. Entries whose entity id is not a GUID, or
 * that have no player data, are left out. The extra entry only sets MoreAvailable. The player's
 * own row gets its own font and background colours, and ranks one to three get the tier's
 * highlight colours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using Dalvevio.Core.Compatibility;

using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay.MasterImage;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues
{
	public sealed class LeagueBoardViewModel : ILeagueBoardViewModel, ISimpleLeaderBoardViewModel
	{
		private readonly IList<LeagueBoardEntry> mCurrentEntries = new List<LeagueBoardEntry>();
		/// <summary>
		/// Entries wraps mCurrentEntries, and clearing and adding go through the observable
		/// collection.
		/// </summary>
		[Bind]
		public IObservableCollection<LeagueBoardEntry> Entries { get; private set; }

		private readonly LeagueTier mTier;

		private readonly IObservableVariable<int> mTopEntry = new ObservableInt();
		[Bind]
		public IObservableValue<int> TopEntry
		{
			get { return mTopEntry; }
		}

		private readonly IObservableVariable<bool> mMoreAvailable = new ObservableBool();
		[Bind]
		public UnityEngine.Color TierColor
		{
			get { return mTier.TierColor.ToUnity(); }
		}

		[Bind]
		public string TierIconPath
		{
			get { return mTier.TierIconResourcePath; }
		}

		[Bind]
		public string TierName
		{
			get { return mTier.Name; }
		}
		[Bind]
		public IObservableValue<bool> MoreAvailable
		{
			get { return mMoreAvailable; }
		}

		private readonly ISeasonScoreService mScoreService;
		private readonly IDisplayNameResolver mDisplayNameResolver;
		private readonly IErrorView mErrorView;
		private int mRequestedSize;
		private int mRequestedTopEntry;
		private readonly ServerClientCommons.Interfaces.VisualGameworld.Color mOwnPlayerBackgroundColor;
		private readonly ServerClientCommons.Interfaces.VisualGameworld.Color mOwnPlayerFontColor;
		private readonly IMasterImageRemoteLookupUtility mMasterImageLookup;

		public LeagueBoardViewModel(ISeasonScoreService scoreService, LeagueTier leagueTier, IDisplayNameResolver displayNameResolver, IErrorView errorView, ServerClientCommons.Interfaces.VisualGameworld.Color ownPlayerBackgroundColor, ServerClientCommons.Interfaces.VisualGameworld.Color defaultFontColor, ServerClientCommons.Interfaces.VisualGameworld.Color ownPlayerFontColor, IMasterImageRemoteLookupUtility masterImageLookup)
		{
			mDefaultFontColor = defaultFontColor;
			mOwnPlayerFontColor = ownPlayerFontColor;
			mMasterImageLookup = masterImageLookup;
			mOwnPlayerBackgroundColor = ownPlayerBackgroundColor;
			Entries = new ObservableCollection<LeagueBoardEntry>(mCurrentEntries);
			mDisplayNameResolver = displayNameResolver;
			mErrorView = errorView;
			mTier = leagueTier;
			mScoreService = scoreService;
		}

		public void PopulatePage(int pageStart, int pageEnd, string entityId)
		{
			// The range is widened by one. For pageStart 10 and pageEnd 19, the requested size is
			// 10. If 11 scores come back, 10 rows are shown and MoreAvailable becomes true.
			mScoreService.GetPage(mTier, pageStart, pageEnd + 1)
				.Then(p => CacheDisplayNames(p.Value, entityId))
				.OnError(OnGetPageError);
			// These values are read later, when the page result arrives.
			mRequestedTopEntry = pageStart;
			mRequestedSize = pageEnd - pageStart + 1;
		}

		public IPromise<Dalvevio.DataMining.Interfaces.Scores.Score> GetEntryForIdentity(Guid identity)
		{
			// Looking up a single identity is not offered by this view model.
			throw new NotSupportedException();
		}

		private void OnGetPageError(IPromise<IEnumerable<Dalvevio.DataMining.Interfaces.Scores.Score>> promise)
		{
			Logger.Error("Unable to retrieve league scores: {0}", promise.Error.Message);
			// The error dialog's close callback does nothing, so the board keeps whatever rows it
			// showed before.
			mErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText("OkDialogue_ErrorRetrievingLeagueScores"), () => { });
		}

		private void CacheDisplayNames(IEnumerable<Dalvevio.DataMining.Interfaces.Scores.Score> scores, string entityId)
		{
			// Ids that cannot be parsed as GUIDs are dropped before the batch lookup.
			var playerIds = scores.Select(s => TryParseGuid(s.EntityId)).Where(g => g.HasValue).Select(g => g.Value).ToList();
			mMasterImageLookup.GetDataFor(playerIds).Then(data => SetPageEntriesFromWebResult(scores, data.Value, entityId)).LogError();
		}

		private Guid? TryParseGuid(string entityId)
		{
			try
			{
				// The Guid constructor throws on null or badly formatted input. Any exception is
				// logged and turned into null.
				return new Guid(entityId);
			}
			catch (Exception)
			{
				Logger.Warning("Could not parse guid for league");
				return null;
			}
		}

		private void SetPageEntriesFromWebResult(IEnumerable<Dalvevio.DataMining.Interfaces.Scores.Score> scores, Dictionary<Guid, IPlayerData> profileImages, string entityId)
		{
			Entries.Clear();
			mTopEntry.Value = mRequestedTopEntry;
			// The count covers every returned score, including the extra one, so it can be
			// compared with the requested size.
			var totalCount = scores.Count();
			scores.Take(mRequestedSize).Apply(s =>
			{
				// Own-player detection compares the raw entity id string, not the parsed GUID.
				var isOwnPlayer = s.EntityId == entityId;
				// Looks up by the parsed GUID; a score whose entity id does not parse or has no
				// entry in the lookup result is skipped.
				var guid = TryParseGuid(s.EntityId);
				IPlayerData pData;
				if (!guid.HasValue || !profileImages.TryGetValue(guid.Value, out pData))
					return;
				Entries.Add(new LeagueBoardEntry()
				{
					AvatarImage = pData.MasterImage,
					IsOwnPlayer = isOwnPlayer,
					FontColor = GetDisplayNameColor(isOwnPlayer),
					BackgroundColor = GetBackgroundColor(s.Rank, isOwnPlayer),
					Rank = s.Rank,
					DisplayName = pData.DisplayName,
					LeaguePoints = (int)s.Value,
					EloScore = pData.EloScore
				});
			});
			// Rows that were skipped do not affect this flag, which depends only on how many
			// scores the service returned.
			mMoreAvailable.Value = totalCount > mRequestedSize;
		}

		private readonly ServerClientCommons.Interfaces.VisualGameworld.Color mDefaultFontColor;

		private UnityEngine.Color GetDisplayNameColor(bool isOwnPlayer)
		{
			return isOwnPlayer ? mOwnPlayerFontColor.ToUnity() : mDefaultFontColor.ToUnity();
		}

		private UnityEngine.Color GetBackgroundColor(int rank, bool isOwnPlayer)
		{
			// The own player's background wins over rank colours. The player at rank 2 still gets
			// the own-player background.
			if (isOwnPlayer)
				return mOwnPlayerBackgroundColor.ToUnity();
			switch (rank)
			{
				case 1:
					return mTier.RankOneColor.ToUnity();
				case 2:
					return mTier.RankTwoColor.ToUnity();
				case 3:
					return mTier.RankThreeColor.ToUnity();
				// Ranks beyond three, and any rank outside 1 to 3, fall back to black.
				default:
					return UnityEngine.Color.black;
			}
		}
	}
}
