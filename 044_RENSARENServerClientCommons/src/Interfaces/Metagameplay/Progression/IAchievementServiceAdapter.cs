using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Void = RENSAREN.Core.Compability.Interfaces.Utilities.Void;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression
{
	/// <summary>
	/// A level up handler.
	/// </summary>
	public interface ILevelUpHandler
	{
		/// <summary>
		/// Gets or sets a context for level up notifications.
		/// </summary>
		/// <value>
		/// The level up context.
		/// </value>
		ILevelUpContext LevelUpContext { get; set; }

		/// <summary>
		/// Check if the level up can happen.
		/// </summary>
		/// <returns>True if the level up can happen.</returns>
		bool CanLevelUp();

		/// <summary>
		/// Check if the level up can happen considering delayed rewards.
		/// 
		/// When buying a character from the shop, some rewards are considered delayed rewards.
		/// This control mechanism must consider them when checking for LevelUp.
		/// </summary>
		bool CanLevelUpWithDelayedRewards(IDelayedRewardRepository delayedRewardRepository);

		/// <summary>
		/// Forcefully does the level up.
		/// </summary>
		void DoLevelUp();

		/// <summary>
		/// Forcefully does the level up. Considering delayed rewards.
		/// (see CanLevelUpWithDelayedRewards)
		/// </summary>
		void DoLevelUpWithDelayedRewards(IDelayedRewardRepository delayedRewardRepository,
			Gameworld.MissionEnd.IAccountMetaDataRewardVisitor visitor);
	}

	/// <exclude />
	public interface IAchievementServiceAdapter : IDisposable
	{
		/// <summary>
		/// The overload with a predicate returns only the achievements that match it.
		/// </summary>
		ICollection<IAchievement> GetAllAchievements();
		ICollection<IAchievement> GetAllAchievements(Predicate<IAchievement> predicate);

		/// <summary>
		/// Meta achievements are asked about apart from simple ones; the Has... checks below are
		/// also split this way.
		/// </summary>
		ICollection<IAchievement> GetMetaAchievements();

		ICollection<IAchievement> GetSimpleAchievements();

		/// <summary>
		/// Lookups by ServiceId; each check covers only existence, completion or the claim.
		/// </summary>
		bool HasCompletedAchievementWithServiceId(long id);
		bool HasClaimedAchievementWithServiceId(long id);
		bool HasAchievementWithServiceId(long id);
		bool HasCompletedMetaAchievementWithServiceId(long id);
		bool HasClaimedMetaAchievementWithServiceId(long id);
		bool HasMetaAchievementWithServiceId(long id);

		/// <summary>
		/// Raised on completion, separate from the general update event.
		/// </summary>
		event Action<IAchievement> OnAchievementCompleted;
		event Action<IAchievement> OnAchievementUpdated;

		// This event is fired when an achievement is claimed on the server.
		// We need this to handle level up on the client since we no
		// longer update level directly when adding meta achievement progress
		event Action<IAchievement> OnAchievementClaimed;

		/// <summary>
		/// Call this and wait for it before using the queries above.
		/// </summary>
		IPromise<Void> Initialize();
		/// <summary>
		/// Loads the achievements again for the given account.
		/// </summary>
		void Refresh(string accountHash);
		/// <summary>
		/// Flag strings come from AchievementFlags, for example Seen or Claimed.
		/// </summary>
		IPromise<Nothing> SetFlag(string accountHash, long achievementServiceID, string flag);

		/// <summary>
		/// Reports the newest achievement modification time.
		/// </summary>
		event Action<DateTime> OnLastAchievementTimeUpdated;

		/// <summary>
		/// Finds an achievement by its service id.
		/// </summary>
		IAchievement GetAchievement(long serviceId);
	}



}
