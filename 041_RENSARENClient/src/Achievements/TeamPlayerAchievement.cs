/*
 * Awards a one-step achievement once every player agent template has been present at a victory on
 * the level 04-02_CastleIndoor. On each such VictoryEvent, On walks the entities carrying
 * IsPlayerAgentComponent and records each new template id. It increments through the shared
 * storage once the recorded list covers all templates. The recorded list is saved and restored
 * through the snapshot.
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
	public class TeamPlayerAchievement : AnAchievement, IEventListener<VictoryEvent>
	{
		public override int MaxCount { get { return 1; } }
		public override int SteamAchievementId { get { return (int) SteamAchievements.TEAM_PLAYERED; } }
		public override string SteamStatName { get { return ""; } }
		public override int Ps4AchievementId { get { return (int) Ps4Achievements.TEAM_PLAYER; } }
		public override int XboxOneAchievementId { get { return (int) XboxOneAchievements.TEAM_PLAYER; } }

		//contains template references to only player agents
		private readonly List<int> mAllMercs;
		private List<int> mFinishedWithMercs;

		public TeamPlayerAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
		{
			mAllMercs = new List<int>();
			mFinishedWithMercs = new List<int>();
			// The templates from GetPlayerAgentTemplates form the full set that has to be
			// recorded.
			foreach (var mercTemplate in mGameData.EntityDefinitions.GetPlayerAgentTemplates())
			{
				mAllMercs.Add(mercTemplate.Id);
			}
		}
		
		public override void Dispose()
		{
		}

		public void On(VictoryEvent eventData)
		{
			// The level is read from the mission controller, not from the event, so Mission and
			// its Level must be set when the victory arrives.
			if (mMissionController.Mission.Level.Name == "04-02_CastleIndoor")
			{
				//get all mercs
				foreach (var player in mMissionController.Mission.GameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>())
				{
					TemplateReferenceComponent templateRef;
					// Agents whose template is already recorded, or is not in mAllMercs, are
					// skipped, so the completion check runs only after a new id is added.
					if (player.TryGetComponent(out templateRef) && !mFinishedWithMercs.Contains(templateRef.Reference) && mAllMercs.Contains(templateRef.Reference))
					{
						mFinishedWithMercs.Add(templateRef.Reference);
						
						//if finished with all mercs, reveal achievement
						bool areAllFinished = true;
						foreach (var mercTemplateRef in mAllMercs)
						{
							if (!mFinishedWithMercs.Contains(mercTemplateRef))
							{
								areAllFinished = false;
								break;
							}
						}
						
						if (areAllFinished)
						{
							mAchievementStorage.IncrementAchievement(this);
							// Leaves the entity loop right after incrementing, so any remaining
							// agents from this victory are not recorded.
							break;
						}
					}
				}
			}
		}

		public override string ToString()
		{
			return "Team player";
		}

		public override IAchievementSnapshot GetSnapshot()
		{
			// FinishedWithMercs refers to the same list object as mFinishedWithMercs.
			return new TeamPlayerAchievementSnapshot { CurrentCount = CurrentCount, FinishedWithMercs = mFinishedWithMercs };
		}
		
		public override void ApplySnapshot(IAchievementSnapshot snapshot)
		{
			base.ApplySnapshot(snapshot);
			
            var casted = snapshot as TeamPlayerAchievementSnapshot;
			mFinishedWithMercs = casted.FinishedWithMercs;
		}
		
		class TeamPlayerAchievementSnapshot : AnAchievementSnapshot
		{
			public List<int> FinishedWithMercs;
		}
	}
}
