/*
 * Fills one page of the survival mode leaderboard in two asynchronous steps. PopulatePage asks the
 * scoreboard service for a window of scores. The scores' EntityId strings are then parsed into
 * Guids, player data for those Guids is looked up, and Entries is rebuilt from the scores joined
 * with that data. The requested start and size are kept in fields between the call and the
 * callbacks, which read them when the lookup returns. MoreAvailable reports whether the service
 * returned more scores than the page shows. A failed page fetch logs and shows a localized dialog,
 * while a failed lookup is only logged and leaves Entries unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.DataMining.Interfaces.Scores;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay.MasterImage;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Utilities;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues
{
    public class SurvivalModeLeaderBoardViewModel : ISimpleLeaderBoardViewModel
    {
        /// <summary>
        /// Holds the start index of the page last shown, copied from mRequestedTopEntry when
        /// entries are rebuilt.
        /// </summary>
        private readonly IObservableVariable<int>                     mTopEntry         = new ObservableInt();
        private readonly IObservableVariable<bool>                    mMoreAvailable    = new ObservableBool();
        /// <summary>
        /// Backing list wrapped once by Entries in the constructor. Entries is cleared and added to
        /// through that wrapper.
        /// </summary>
        private readonly IList<LeagueBoardEntry> mCurrentEntries   = new List<LeagueBoardEntry>();
        private readonly ISimpleScoreboardService       mSurvivalModeScoreboardService;
        private readonly IMasterImageRemoteLookupUtility   mMasterImageLookup;

        /// <summary>
        /// Set by PopulatePage and read in SetPageEntriesFromWebResult. A new PopulatePage call
        /// overwrites them even if an earlier request has not yet finished.
        /// </summary>
        private int         mRequestedTopEntry;
        private int         mRequestedSize;
        private readonly ServerClientCommons.Interfaces.VisualGameworld.Color mDefaultFontColor;
        private readonly IErrorView mErrorView;


        public SurvivalModeLeaderBoardViewModel(ISimpleScoreboardService survivalModeScoreboardService, IErrorView errorView, IMasterImageRemoteLookupUtility masterImageLookup, ServerClientCommons.Interfaces.VisualGameworld.Color defaultFontColor)
        {
            mSurvivalModeScoreboardService = survivalModeScoreboardService;
            mErrorView = errorView;
            mMasterImageLookup = masterImageLookup;
            mDefaultFontColor              = defaultFontColor;
            Entries = new ObservableCollection<LeagueBoardEntry>(mCurrentEntries);
        }

        public IPromise<Score> GetEntryForIdentity(Guid identity)
        {
            // Passed straight to the service without touching Entries.
            return mSurvivalModeScoreboardService.GetScoreOfIdentity(identity);
        }

        public IObservableCollection<LeagueBoardEntry> Entries { get; private set; }

        public IObservableValue<bool> MoreAvailable => mMoreAvailable;

        public void PopulatePage(int pageStart, int pageEnd, string entityId)
        {

            // The service is asked for pageEnd - pageStart + 2 items, one more than the page holds,
            // for example 12 for pageStart 0 and pageEnd 10.
            mSurvivalModeScoreboardService.GetPage(pageStart, pageEnd - pageStart + 2).Then(p => CacheDisplayNames(p.Value,entityId)).OnError(OnGetPageError);

            // For example, pageStart 0 stores 0 as the top entry shown once the page is rebuilt.
            mRequestedTopEntry = pageStart;
            // One less than requested from the service, for example 11 for 0..10; the page is then
            // trimmed with Take and MoreAvailable compares against this.
            mRequestedSize     = pageEnd - pageStart + 1;
        }

        private void OnGetPageError(IPromise<IEnumerable<Score>> promise)
        {
            // Logs only the exception message. The dialog's dismiss action does nothing, and
            // Entries keeps its previous page.
            Logger.Error("Unable to retrieve league scores: {0}", promise.Error.Message);
            mErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText("OkDialogue_ErrorRetrievingLeagueScores"), () => {});
        }


        private void CacheDisplayNames(IEnumerable<Score> scores,string entityId)
        {
            // Scores whose id does not parse are dropped here. For example, three scores with one
            // malformed id give two Guids for the lookup.
            var scoreIds =
                scores
                   .Select(s => TryParseGuid(s.EntityId))
                   .Where(g => g.HasValue)
                    .Select(g => g.Value)
                   .ToList(); //Force enumeration of results

            // The original scores, not only the parsed ids, go on to build the page. A lookup
            // failure is only logged, so Entries keeps its previous content.
            mMasterImageLookup.GetDataFor(scoreIds)
                              .Then(data => SetPageEntriesFromWebResult(scores, data.Value, entityId))
                              .LogError();
        }

        private Guid? TryParseGuid(string entityId)
        {
            // new Guid throws on null or malformed text. Any exception becomes null with a
            // warning, so a bad id warns once here and again when entries are built.
            try
            {
                return new Guid(entityId);
            }
            catch(Exception)
            {
                Logger.Warning("Could not parse guid for league");
                return null;
            }
        }

        private void SetPageEntriesFromWebResult(IEnumerable<Score>                scores, Dictionary<Guid, IPlayerData> profileImages,string entityId)
        {
            // Cleared before refilling, so the new page replaces the old one instead of appending
            // to it.
            Entries.Clear();

            mTopEntry.Value = mRequestedTopEntry;

            // Counts every returned score, up to pageEnd - pageStart + 2, before the page is
            // trimmed.
            int fullCount = scores.Count();

            scores
               .Take(mRequestedSize)
               .Apply(s =>
                {
                    // Exact string comparison, so an id differing only in letter case is not
                    // marked as the own player.
                    var isOwnPlayer = s.EntityId==entityId;

                    // Skipped if a score's id was unparsable or has no entry in the lookup result.
                    var guid = TryParseGuid(s.EntityId);
                    IPlayerData profileData;
                    // A skipped score leaves the page shorter than mRequestedSize, while the Rank
                    // values still come from the service.
                    if (!guid.HasValue || !profileImages.TryGetValue(guid.Value, out profileData))
                        return;
                    
                    Entries.Add(new LeagueBoardEntry
                                                                  {
                                                                      AvatarImage   = profileData.MasterImage,
                                                                      IsOwnPlayer   = isOwnPlayer,
                                                                      FontColor     = mDefaultFontColor.ToUnity(),
                                                                      Rank          = s.Rank,
                                                                      DisplayName   = profileData.DisplayName,
                                                                      LeaguePoints  = (int) s.Value,
                                                                      EloScore      = profileData.EloScore,
                                                                  });
                });

            // For example, for 0..10, 12 returned scores make 12 > 11 true, and 11 make it false.
            // This depends on the service count, not on how many entries were added.
            mMoreAvailable.Value = fullCount > mRequestedSize;
        }

    }
}
