/*
 * Awards a one-step achievement once entities that are not AI controlled have received every
 * weapon template the game data lists. Each InventoryItemAddedEvent may add a new weapon id to the
 * found list. When that list covers the full list, the shared storage is asked to increment. The
 * found list travels in the snapshot, so progress survives save and restore.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Achievements
{
	public class LordOfWarAchievement : AnAchievement, IEventListener<InventoryItemAddedEvent>
	{
		public override int MaxCount { get { return 1; } }
		public override int SteamAchievementId { get { return (int) SteamAchievements.LORD_OF_WAR; } }
		public override string SteamStatName { get { return ""; } }
		public override int Ps4AchievementId { get { return (int) Ps4Achievements.LORD_OF_WAR; } }
		public override int XboxOneAchievementId { get { return (int) XboxOneAchievements.LORD_OF_WAR; } }

		private readonly List<int> mAllWeapons;
		private List<int> mFoundWeapons;

		public LordOfWarAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
		{
			mAllWeapons = new List<int>();
			mFoundWeapons = new List<int>();
			// The ids returned by GetWeaponTemplates(false) define the goal. If it yields none, no
			// item passes the Contains check and the achievement never increments.
			foreach (var weapon in mGameData.EntityDefinitions.GetWeaponTemplates(false))
			{
				mAllWeapons.Add(weapon.Id);
			}
		}
		
		public override void Dispose()
		{
		}

		public void On(InventoryItemAddedEvent eventData)
		{
			if (eventData.Entity != null && eventData.Item != null)
			{
				ControlComponent controlComponent;
				TemplateReferenceComponent templateRef;
				// An id already found is skipped, so picking up the same weapon again neither
				// grows the list nor re-runs the completion check.
				if (eventData.Entity.TryGetComponent(out controlComponent) && controlComponent.IsAIControlled == false && eventData.Item.TryGetComponent(out templateRef) && mFoundWeapons.Contains(templateRef.Reference) == false && mAllWeapons.Contains(templateRef.Reference) == true)
				{
					mFoundWeapons.Add(templateRef.Reference);
					
					//check if found all weapons, if so, reveal achievement
					foreach (var weaponTemplateRef in mAllWeapons)
					{
						// Example: with three weapon ids and two found, the loop reaches the
						// missing one and returns. Once the third is picked up, the loop finishes
						// and the increment runs.
						if (mFoundWeapons.Contains(weaponTemplateRef) == false)
						{
							return;
						}
					}
					
					mAchievementStorage.IncrementAchievement(this);
				}
			}
		}

		public override string ToString()
		{
			return "Lord of war";
		}
		
		public override IAchievementSnapshot GetSnapshot()
		{
			// FoundWeapons is given the same list object as mFoundWeapons, not a copy.
			return new LordOfWarAchievementSnapshot
			{
				CurrentCount = CurrentCount,
				FoundWeapons = mFoundWeapons,
			};
		}

		public override void ApplySnapshot(IAchievementSnapshot snapshot)
		{
			base.ApplySnapshot(snapshot);

			var casted = snapshot as LordOfWarAchievementSnapshot;
			mFoundWeapons = casted.FoundWeapons;
		}

		class LordOfWarAchievementSnapshot : AnAchievementSnapshot
		{
			public List<int> FoundWeapons;
		}
	}
}
