/*
 * Awards a one-step achievement when an entity that is not AI controlled executes one of four
 * crafting skills. The event system passes each SkillWasExecutedEvent to On. On checks the source
 * entity and the skill id before asking the shared storage to increment.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.Platform;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Achievements
{
	public class CrafterAchievement : AnAchievement, IEventListener<SkillWasExecutedEvent>
	{
		public override int MaxCount { get { return 1; } }
		public override int SteamAchievementId { get { return (int) SteamAchievements.CRAFTER; } }
		public override string SteamStatName { get { return ""; } }
		public override int Ps4AchievementId { get { return (int) Ps4Achievements.CRAFTER; } }
		public override int XboxOneAchievementId { get { return (int) XboxOneAchievements.CRAFTER; } }

		private readonly List<int> mCraftingSkills;

		public CrafterAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
		{
			// These are the qualifying skill ids. On matches eventData.Skill.Id against this list,
			// so only these four skills count.
			mCraftingSkills = new List<int>{ GameLogicIDs.RestingSkills.CraftIED, GameLogicIDs.RestingSkills.CraftArmorImprovement, GameLogicIDs.RestingSkills.CraftSilencer, GameLogicIDs.RestingSkills.CraftWeaponMod };
		}
		
		public override void Dispose()
		{
		}

		public void On(SkillWasExecutedEvent eventData)
		{
			// Events without a source entity or a skill are dropped before any component lookup.
			if (eventData.Source != null && eventData.Skill != null)
			{
				ControlComponent controlComponent;
				// A source without a control component does not qualify, and neither does an
				// AI-controlled one.
				if (eventData.Source.TryGetComponent(out controlComponent) && controlComponent.IsAIControlled == false && mCraftingSkills.Contains(eventData.Skill.Id))
				{
					mAchievementStorage.IncrementAchievement(this);
				}
			}
		}

		public override string ToString()
		{
			return "Crafter";
		}
	}
}
