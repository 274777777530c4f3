/*
 * Awards a one-step achievement once a mission has become ready on every listed level. The list
 * holds three ambush levels plus the level of each story battle in the game data's map templates.
 * On folds convoy and mirrored ambush names onto one of the three ambush names and records each
 * new name. It increments through the shared storage when every listed level has been seen.
 * Visited names are kept in the snapshot.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Achievements
{
	public class TouristAchievement : AnAchievement, IEventListener<ClientMissionReadyEvent>
	{
		public override int MaxCount { get { return 1; } }
		public override int SteamAchievementId { get { return (int) SteamAchievements.TOURIST; } }
		public override string SteamStatName { get { return ""; } }
		public override int Ps4AchievementId { get { return (int) Ps4Achievements.TOURIST; } }
		public override int XboxOneAchievementId { get { return (int) XboxOneAchievements.TOURIST; } }

		private readonly List<string> mAllMaps;
		private List<string> mVisitedMaps;
		
		public TouristAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
		{
			mAllMaps = new List<string>{ "06-01_Ambush_LtR_01", "06-02_Ambush_LtR_01", "06-03_Ambush_Crossroads_01" };
			mVisitedMaps = new List<string>();
			foreach (var mapTemplate in mGameData.EntityDefinitions.GetMapTemplates())
			{
				foreach (var storyBattleComponent in mapTemplate.GetComponents<StoryBattleComponent>())
				{
					// Duplicate level names can enter mAllMaps. The completion check only needs
					// each name to be in mVisitedMaps, so a duplicate needs no second visit.
					mAllMaps.Add(storyBattleComponent.LevelName);
				}
			}
		}
		
		public override void Dispose()
		{
		}

		public void On(ClientMissionReadyEvent eventData)
		{
			string levelName = eventData.MissionInstance.Level.Name;
			// Folds variants into one entry. For example, 06-01_Convoy_RtL_01 becomes
			// 06-01_Ambush_LtR_01, so any of the four 06-01 levels fills the same slot.
			if (levelName == "06-01_Convoy_LtR_01" ||
			    levelName == "06-01_Ambush_RtL_01" || 
			    levelName == "06-01_Convoy_RtL_01")
			{
				levelName = "06-01_Ambush_LtR_01";
			}

			if (levelName == "06-02_Convoy_LtR_01" ||
			    levelName == "06-02_Ambush_RtL_01" ||
			    levelName == "06-02_Convoy_RtL_01")
			{
				levelName = "06-02_Ambush_LtR_01";
			}

			if (levelName == "06-03_Convoy_Crossroads_01")
			{
				levelName = "06-03_Ambush_Crossroads_01";
			}
			
			// Names outside mAllMaps after folding are ignored, and an already visited name skips
			// the completion check.
			if (mVisitedMaps.Contains(levelName) == false && mAllMaps.Contains(levelName) == true)
			{
				mVisitedMaps.Add(levelName);
				
				//check if visited all maps, if so, reveal achievement
				foreach (var mapName in mAllMaps)
				{
					if (mVisitedMaps.Contains(mapName) == false)
					{
						return;
					}
				}

				mAchievementStorage.IncrementAchievement(this);
			}
		}

		public override string ToString()
		{
			return "Tourist";
		}
		public override IAchievementSnapshot GetSnapshot()
		{
			// VisitedMaps refers to the same list object as mVisitedMaps.
			return new TouristAchievementSnapshot
			{
				CurrentCount = CurrentCount,
				VisitedMaps = mVisitedMaps,
			};
		}

		public override void ApplySnapshot(IAchievementSnapshot snapshot)
		{
			base.ApplySnapshot(snapshot);

			var casted = snapshot as TouristAchievementSnapshot;
			mVisitedMaps = casted.VisitedMaps;
		}

		class TouristAchievementSnapshot : AnAchievementSnapshot
		{
			public List<string> VisitedMaps;
		}
	}
}
