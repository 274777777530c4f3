/*
 * Awards a one-step achievement when a weapon from a fixed list lands in the inventory of an
 * entity that is not AI controlled. The event system delivers each InventoryItemAddedEvent to On.
 * On filters the event and asks the shared achievement storage for one increment.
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
	public class AlienAchievement : AnAchievement, IEventListener<InventoryItemAddedEvent>
	{
		public override int MaxCount { get { return 1; } }
		public override int SteamAchievementId { get { return (int) SteamAchievements.ALIEN; } }
		public override string SteamStatName { get { return ""; } }
		public override int Ps4AchievementId { get { return (int) Ps4Achievements.ALIEN; } }
		public override int XboxOneAchievementId { get { return (int) XboxOneAchievements.ALIEN; } }
		
		private readonly List<int> mAlienWeapons;

		public AlienAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
		{
			// Holds only the alien pistol template id, so no other item counts toward this
			// achievement.
			mAlienWeapons = new List<int>{ GameLogicIDs.Items.AlienPistol };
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
				// Each TryGetComponent in the chain must succeed, and the checks stop at the first
				// failure. A receiving entity without a control component, an AI-controlled
				// receiver, or an item without a template reference skips the event without
				// effect.
				if (eventData.Entity.TryGetComponent(out controlComponent) && controlComponent.IsAIControlled == false && eventData.Item.TryGetComponent(out templateRef) && mAlienWeapons.Contains(templateRef.Reference) == true)
				{
					mAchievementStorage.IncrementAchievement(this);
				}
			}
		}

		public override string ToString()
		{
			return "Alien";
		}
	}
}
