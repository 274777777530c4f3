/*
 * Base for every achievement: it holds the current progress count and the services subclasses
 * need. Subclasses supply the target count, the platform ids and the event handling. Progress is
 * saved and restored through snapshots carrying CurrentCount, which subclasses extend with their
 * own tracked lists.
 */
using System;
using Dalvevio.Events;
using Dalvevio.Platform;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;
using RENSAREN.Core.Compatibility;

namespace RENSAREN.Client.Achievements
{
	public abstract class AnAchievement : IAchievement, IDisposable, IEventSystemInterest, ISnapshotable<IAchievementSnapshot>
	{
		public abstract int MaxCount { get; }
		/// <summary>
		/// Has a public setter, and ApplySnapshot writes it when restoring progress.
		/// </summary>
		public int CurrentCount { get; set; }
		public abstract override string ToString();
		
		public abstract int SteamAchievementId { get; }
		public abstract string SteamStatName { get; }
		public abstract int Ps4AchievementId { get; }
		public abstract int XboxOneAchievementId { get; }

		protected readonly IAchievementStorage mAchievementStorage;
		protected readonly IMissionController mMissionController;
		protected readonly IMultiplayerManager mMultiplayerManager;
		protected readonly IGameData mGameData;

		protected AnAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData)
		{
			mAchievementStorage = achievementStorage;
			mMissionController = missionController;
			mMultiplayerManager = multiplayerManager;
			mGameData = gameData;
		}
		
		public abstract void Dispose();

		public virtual IAchievementSnapshot GetSnapshot()
		{
			return new AnAchievementSnapshot
			{
				CurrentCount = CurrentCount,
			};
		}

		public virtual void ApplySnapshot(IAchievementSnapshot snapshot)
		{
			// The snapshot must be an AnAchievementSnapshot or a subclass of it. Otherwise the
			// as-cast yields null and reading CurrentCount throws a NullReferenceException.
			var achievementSnapshot = snapshot as AnAchievementSnapshot;
			CurrentCount = achievementSnapshot.CurrentCount;
		}
	}
}
