/*
 * Specializes the shared selection manager for the world map, where the player switches between
 * their faction on the map and an agent team inside a battle. SetActiveWorldMapFaction and
 * SetActiveBattleTeam set the active team type and active visual entity. While a battle team is
 * active its group is registered as a temporary simulation group, and it is removed again when
 * switching back to the faction. The SetActiveEntity overrides pass an entity on to the base class
 * only when it fits the active team type. Cell interaction, camera moves, border scrolling, stance
 * and equipping do nothing here, while a graph node click fires the active skill at that node's
 * entity.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input;

namespace RENSAREN.Client.Selection
{
	public class WorldMapSelectionManager : ASelectionManager
	{
		/// <summary>
		/// Cached battle entity, filled lazily by the getter or replaced when a battle entity is
		/// clicked.
		/// </summary>
		private Entity mActiveBattleEntity;
		private IEntityGroup mBattleEntityGroup;

		public Entity ActiveBattleEntity
		{
			get
			{
				// The first entity with IsPlayerAgentComponent is cached; if none exists it stays
				// null and the query runs again on the next access.
				if (mActiveBattleEntity == null)
				{
					var entities = mEntitySystem.Query(p => p.HasComponent<IsPlayerAgentComponent>());
					mActiveBattleEntity = entities.FirstOrDefault();
				}
				return mActiveBattleEntity;
			}

			private set { mActiveBattleEntity = value; }
		}

		public WorldMapSelectionManager(
			int clientPlayerId,
			IMissionCommands missionCommands,
			IGameworldInstance gameworldInstance,
			IHighlightingController highlightingController,
			ISelectionVisualization selectionVisualization,
			IUpdatableActiveEntity activeEntity,
			ISelectedTarget activeTarget,
			IActiveTeam activeTeam,
			IStaticData staticData,
			IPointerTracker pointerTracker,
			IVisualEntityRegistry visualEntityRegistry,
			IPointerObserver pointerObserver,
			ITargets targets)
			: base(clientPlayerId, missionCommands, gameworldInstance, highlightingController, selectionVisualization, activeEntity, activeTarget, activeTeam, staticData, pointerTracker, visualEntityRegistry, pointerObserver, targets)
		{
		}

		public override void InteractWith(IntVector2D cellPosition)
		{
		}

		public void StartDialogue(string dialogueIdentifier)
		{
			var dialogueSystem = mGameworldInstance.MetaSystemsContext.DialogueSystem;

			// A conversation is created with the active entity's Entity, so the player faction is
			// made active first when nothing is.
			if (ActiveEntity == null)
			{
				SetActiveWorldMapFaction();
			}

			var dialogue = dialogueSystem.CreateConversation(
				mGameworldInstance, ActiveEntity.Entity, IntVector2D.Zero, null,
				dialogueIdentifier, false, null, null);
			dialogueSystem.StartConversation(dialogue);
		}

		public override void InteractWith(IGraphNode graphNode)
		{
			// Graph node clicks are ignored outside the player's turn.
			if (!IsMyTurn())
			{
				return;
			}

			IActiveSkill activeSkill = ActiveEntity.ActiveSkill;
			// The skill targets the node's entity rather than a cell, so IntVector2D.InvalidVector
			// is passed as the position.
			if (activeSkill.Skill != null)
			{
				ActivateSkill(activeSkill.Skill, activeSkill.SkillConfigurationIndex,
					IntVector2D.InvalidVector, graphNode.Entity, activeSkill.ExecutingEntity, 0);
			}
		}

		public override void MoveCameraToEntity(Entity sourceEntity, Entity targetEntity,
			CameraMovementType cameraMovementType)
		{
		}

		public override void EnableBorderScrolling(bool enable)
		{
		}

		protected override List<Entity> GetEquippableItems(SlotsComponent slotsComponent)
		{
			// Nothing is equippable on the world map, so an empty list is returned.
			return new List<Entity>(0);
		}

		public override void SetStance(int activityId)
		{
		}

		/// <summary>
		/// Team membership is checked before faction membership, so an entity with both yields its
		/// battle team; with neither it yields null.
		/// </summary>
		private IEntityGroup GetEntityGroup(Entity entity)
		{
			TeamComponent teamComponent;
			if (entity.TryGetComponent(out teamComponent))
			{
				// team selected is a battle
				return teamComponent.Team;
			}

			FactionMemberComponent factionMemberComponent;
			if (entity.TryGetComponent(out factionMemberComponent))
			{
				// factions on the world map
				return factionMemberComponent.Faction;
			}

			return null;
		}

		private bool IsBattleEntity(Entity entity)
		{
			return entity.HasComponent<TeamComponent>();
		}

		private bool IsWorldMapEntity(Entity entity)
		{
			return entity.HasComponent<FactionMemberComponent>();
		}

		/// <summary>
		/// Set the active battle and its first agent on the world map
		/// </summary>
		public void SetActiveBattleTeam()
		{
			// The group is kept in mBattleEntityGroup so SetActiveWorldMapFaction can later remove
			// it from the simulation.
			mBattleEntityGroup = GetEntityGroup(ActiveBattleEntity);
			mGameworldInstance.Simulation.AddTemporaryGroup(mBattleEntityGroup, true);

			SetActiveTeam(mBattleEntityGroup, ActiveTeamType.Battle);

			IGenericVisualEntity activeLockEntity;
			// The active entity changes only if the battle entity has a registered visual;
			// otherwise just the team switches.
			if (mVisualEntityRegistry.TryGet(ActiveBattleEntity.Id, out activeLockEntity))
			{
				SetActiveEntity(activeLockEntity, true);
			}
		}

		public void SetActiveWorldMapFaction()
		{
			if (mBattleEntityGroup != null)
			{
				// Clearing the field afterwards means a later call skips the removal.
				mGameworldInstance.Simulation.RemoveTemporaryGroup(mBattleEntityGroup);
				mBattleEntityGroup = null;
			}

			// The player faction is the first entity whose WorldMapAgentComponent has IsPlayer
			// set; if none is found, only the battle group removal takes effect.
			Entity theEntity = mGameworldInstance.MetaSystemsContext.EntitySystem.Query(p =>
				{
					WorldMapAgentComponent worldMapAgentComponent;
					return p.TryGetComponent(out worldMapAgentComponent) && worldMapAgentComponent.IsPlayer;
				})
				.FirstOrDefault();
			if (theEntity != null)
			{
				var entityGroup = GetEntityGroup(theEntity);
				SetActiveTeam(entityGroup, ActiveTeamType.Faction);

				IGenericVisualEntity activeLockEntity;
				if (mVisualEntityRegistry.TryGet(theEntity.Id, out activeLockEntity))
				{
					SetActiveEntity(activeLockEntity, true);
				}
			}
		}

		public override void SetActiveEntity(IGenericVisualEntity newActiveEntity, bool moveCameraToPosition = true, bool checkIfNewEntityHasAPLeft = false)
		{
			// Null goes straight to the base class; any other entity is applied only when
			// DoActiveEntityChange accepts it for the current team type.
			if (newActiveEntity == null || DoActiveEntityChange(newActiveEntity))
			{
				base.SetActiveEntity(newActiveEntity, moveCameraToPosition, checkIfNewEntityHasAPLeft);
			}
		}

		private bool DoActiveEntityChange(IGenericVisualEntity newActiveEntity)
		{
			// Clicking a battle entity records it as ActiveBattleEntity even when the change is
			// rejected. For example, with a faction team active the method returns false, but a
			// later SetActiveBattleTeam uses that entity.
			var isBattleEntityClicked = IsBattleEntity(newActiveEntity.Entity);
			var isWorldMapEntityClicked = IsWorldMapEntity(newActiveEntity.Entity);

			if (isBattleEntityClicked)
			{
				ActiveBattleEntity = newActiveEntity.Entity;
			}

			return (isBattleEntityClicked && ActiveTeam.TeamType == ActiveTeamType.Battle) ||
				   (isWorldMapEntityClicked && ActiveTeam.TeamType == ActiveTeamType.Faction);
		}

		protected override void SetActiveEntityWithTeamUpdate(IGenericVisualEntity targetEntity, bool moveCameraToPosition = true)
		{
			if (targetEntity == null)
			{
				// Null skips the team update and clears through the base SetActiveEntity without
				// an action point check.
				base.SetActiveEntity(targetEntity, moveCameraToPosition, false);
			}
			else if (DoActiveEntityChange(targetEntity))
			{
				base.SetActiveEntityWithTeamUpdate(targetEntity, moveCameraToPosition);
			}
		}

		public override void SelectNextSkill()
		{
			ISkillLoadoutComponent activeSkillSet = ActiveEntity.GetCurrentSkillLoadout();
			// With no loadout or an empty skill list nothing is selected, which also avoids a
			// modulo by zero below.
			if (activeSkillSet == null || activeSkillSet.AvailableSkills.Count == 0)
			{
				return;
			}

			List<SkillDefinition> availableSkills = activeSkillSet.AvailableSkills;
			// The index wraps around: with 3 skills and the last one active, (2 + 1) % 3 = 0 picks
			// the first. When the active skill is not in the list, IndexOf returns -1, so index 0
			// is picked.
			int nextSkillIndex = (availableSkills.IndexOf(ActiveEntity.ActiveSkill.Skill) + 1) % availableSkills.Count;
			SelectSkill(availableSkills[nextSkillIndex].Id, null);
			// After switching skills the target is reset to the default for the newly selected
			// skill.
			SetDefaultActiveTarget();
		}
	}
}
