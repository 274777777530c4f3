/*
 * Keeps a local cache of one account's achievements in step with the achievement service and
 * exposes it through queries and change events. Initialize subscribes to pushed changes, then
 * fetches the full list; fetched items are cached silently, while pushed items take the same
 * update path with events raised. Each service id maps to one cached object, created on first
 * sight and updated in place afterwards, so references handed out stay current. Queries read only
 * the cache; Refresh and SetFlag pass straight through to the service.
 */
using Dalvevio.DataMining.Interfaces.Achievements;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Functional;
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Utilities;
using Void = RENSAREN.Core.Compability.Interfaces.Utilities.Void;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.Core.Compability.Logging;
using Dalvevio.Core.Compatibility.AoT;
using DataminingAchievement = Dalvevio.DataMining.Interfaces.Achievements.Achievement;

namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
    public class AchievementServiceAdapter : IAchievementServiceAdapter, IDisposable
    {
        private readonly IAchievementService mAchievementService;
        private readonly string mAccountHash;
        /// <summary>
        /// The adapter fills this list in place, and GetAllAchievements() hands out this same
        /// instance, so holders see later updates.
        /// </summary>
        private readonly ICollection<IAchievement> mCachedAchievements = new List<IAchievement>();

        /// <summary>
        /// Backing delegates for the explicit event accessors below; a null field means no
        /// subscribers, which each invoke site checks.
        /// </summary>
        private Action<IAchievement> mOnAchievementCompletedDelegate;
        private Action<IAchievement> mOnAchievementUpdatedDelegate;
        /// <summary>
        /// Assigned in Initialize, and Dispose calls it without a null check, so Initialize has to
        /// run before Dispose.
        /// </summary>
        private IDisposable mAchievementsSubscribtion;
        private Action<DateTime> mOnLastAchievementTimeUpdatedDelegate;
        private Action<IAchievement> mOnAchievementClaimedDelegate;

        public AchievementServiceAdapter(IAchievementService achievementService, string accountHash)
        {
            mAchievementService = achievementService;
            mAccountHash = accountHash;
        }
        
        public IPromise<Void> Initialize()
        {
            // Subscribing before the fetch lets changes pushed while the fetch is pending reach
            // the cache as well; the filter accepts every change.
            mAchievementsSubscribtion = mAchievementService.SubscribeForAchievementChanges(mAccountHash, _ => true, OnAchievementReceived);

            // A separate promise lets the caller see completion only after the fetched list has
            // been cached.
            var promise = new Promise<Void>();

            var innerPromise = mAchievementService.GetAchievementsForAccount(mAccountHash);
            innerPromise
                .Then(p =>
                    {
                        CacheAchievements(p.Value);
                        promise.Set(Void.Instance);
                    })
                .OnError(p =>
                    {
                        // On failure the inner error is forwarded and its message logged, while
                        // the subscription made above stays active.
                        promise.Set(innerPromise.Error);
                        Logger.Error(p.Error.Message);
                    });
            return promise;
        }

        public void Refresh(string accountHash)
        {
            mAchievementService.Refresh(accountHash);
        }

        public IPromise<Nothing> SetFlag(string accountHash, long achievementServiceID, string flag)
        {
            return mAchievementService.SetFlag(accountHash, achievementServiceID, flag);
        }

        private void OnAchievementReceived(DataminingAchievement achievement)
        {
            OnAchievementReceivedInternal(achievement, true);
        }

        /// <summary>
        /// Updates achievements in the cache
        /// </summary>
        /// <param name="achievement">Achievement to update</param>
        /// <param name="useEvents">Should invoke the events assigned to update events</param>
        private void OnAchievementReceivedInternal(DataminingAchievement achievement, bool useEvents)
        {
            if (achievement == null) throw new AchievementServiceException("Received achievement which was null");

            // SingleOrDefault throws if two entries share an id; the create-or-update branch below
            // keeps ids unique.
            var cachedAchievement = mCachedAchievements.SingleOrDefault(p => p.ServiceId == achievement.AchievementType);
            if(cachedAchievement == null)
            {
                cachedAchievement = achievement.DtoToGameSpecific();
                mCachedAchievements.Add(cachedAchievement);
            }    
            else
            {
                achievement.UpdateGameSpecific(cachedAchievement);
            }

            // The initial bulk load passes false, so subscribers are not notified for every
            // achievement that already existed.
            if(!useEvents)
                return;

            // Updated fires first, then completed and claimed whenever those states hold, so an
            // entry that stays complete fires completed again on each later update.
            if (mOnAchievementUpdatedDelegate != null)
                mOnAchievementUpdatedDelegate(cachedAchievement);
            if(cachedAchievement.IsComplete && mOnAchievementCompletedDelegate != null)
                mOnAchievementCompletedDelegate(cachedAchievement);

            if(cachedAchievement.IsClaimed && mOnAchievementClaimedDelegate != null)
                mOnAchievementClaimedDelegate(cachedAchievement);
			
            if(mOnLastAchievementTimeUpdatedDelegate != null)
                mOnLastAchievementTimeUpdatedDelegate(achievement.ModificationTime);
        }

        public event Action<DateTime> OnLastAchievementTimeUpdated
        {
            add { mOnLastAchievementTimeUpdatedDelegate += value; }
            remove { mOnLastAchievementTimeUpdatedDelegate -= value; }
        }

        public IAchievement GetAchievement(long serviceId)
        {
            // Filters into a new list and takes the first entry, giving null when the id is not
            // cached.
            return GetAllAchievements(a => a.ServiceId == serviceId).FirstOrDefaultAotCompatible();
        }

        private void CacheAchievements(IEnumerable<DataminingAchievement> dataminingAchievements)
        {
            dataminingAchievements.Apply(a => OnAchievementReceivedInternal(a, false));
        }

        /// <summary>
        /// Returns all cached achievements
        /// </summary>
        public ICollection<IAchievement> GetAllAchievements()
        {
            // This is the live cache rather than a copy, so entries added or removed through it
            // change what the adapter holds.
            return mCachedAchievements;
        }

        public ICollection<IAchievement> GetAllAchievements(Predicate<IAchievement> predicate)
        {
			return mCachedAchievements.Where(p => predicate(p)).ToList();
        }

        /// <summary>
        /// Received achievements with no referenced IDs, meaning that it is not a meta achievement
        /// </summary>
        public ICollection<IAchievement> GetSimpleAchievements()
        {
    		// Relies on ReferencedAchievements being non-null, which both mapping extensions
    		// ensure by substituting an empty list.
    		return GetAllAchievements(a => !a.ReferencedAchievements.Any());
        }

        /// <summary>
        /// Received Meta Achievements with unlock requirement IDs
        /// </summary>
        public ICollection<IAchievement> GetMetaAchievements()
        {
			return GetAllAchievements(a => a.ReferencedAchievements.Any());
        }

        public bool HasCompletedAchievementWithServiceId(long id)
        {
            // Ids of zero or below count as absent without searching; the other five checks share
            // this rule.
            if (id <= 0L)
                return false;

            return mCachedAchievements.Any(a => a.ServiceId == id && a.IsComplete);
        }

        public bool HasClaimedAchievementWithServiceId(long id)
        {
            if (id <= 0L)
                return false;

            // A claimed flag counts only when the entry is also complete, so claimed but
            // incomplete returns false.
            return mCachedAchievements.Any(a => a.ServiceId == id && a.IsComplete && a.IsClaimed);
        }

        public bool HasAchievementWithServiceId(long id)
        {
            if (id <= 0L)
                return false;

            return mCachedAchievements.Any(a => a.ServiceId == id);
        }

        public bool HasCompletedMetaAchievementWithServiceId(long id)
        {
            if (id <= 0L)
                return false;

            // Builds the meta list first, so only entries with referenced ids can match.
            return GetMetaAchievements().Any(a => a.ServiceId == id && a.IsComplete);
        }

        public bool HasClaimedMetaAchievementWithServiceId(long id)
        {
            if (id <= 0L)
                return false;

            return GetMetaAchievements().Any(a => a.ServiceId == id && a.IsComplete && a.IsClaimed);
        }

        public bool HasMetaAchievementWithServiceId(long id)
        {
            if (id <= 0L)
                return false;

            return GetMetaAchievements().Any(a => a.ServiceId == id);
        }

        public event Action<IAchievement> OnAchievementCompleted
        {
            add { mOnAchievementCompletedDelegate += value; }
            remove { mOnAchievementCompletedDelegate -= value; }
        }

        public event Action<IAchievement> OnAchievementClaimed
        {
            add { mOnAchievementClaimedDelegate += value; }
            remove { mOnAchievementClaimedDelegate -= value; }
        }

        public event Action<IAchievement> OnAchievementUpdated
        {
            add { mOnAchievementUpdatedDelegate += value; }
            remove { mOnAchievementUpdatedDelegate -= value; }
        }

        public void Dispose()
        {
            mAchievementsSubscribtion.Dispose();
        }
    }
}
