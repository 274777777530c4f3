/*
 * Runs the client side of selection during a turn-based mission. It tracks the active team member,
 * the selected skill and target, and the busy, disabled and mission-ended state. It turns pointer
 * moves, key input and clicks into skill choices, target cycling and skill activation through the
 * mission commands. The constructor subscribes to active-skill updates, pointer moves and
 * target-result changes, and Dispose removes those subscriptions. Most input methods are gated by
 * IsMyTurn, while OnBusy and OnReady bracket each activity and re-check skill and target
 * afterwards. SetActiveTeam must run before the team-list members are read, and
 * SetTwoWaySkillConfirmation must run before skill-mode methods or Dispose, since neither field is
 * null-checked.
 */
namespace RENSAREN.Client.Selection
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;

	using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
	using Dalvevio.Core.Compatibility.AoT;
	using Dalvevio.RENSAREN.ServerClientCommons;
	using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
	using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
	using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
	using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
	using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
	using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
	using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
	using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
	using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
	using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
	using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
	using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
	using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
	using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
	using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
	using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
	using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
	using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
	using Dalvevio.Unity.NGUI.DataBinding;

	using RENSAREN.Client.Mission;
	using RENSAREN.Client.UIController.BattleUI;
	using RENSAREN.Client.Utilities;
	using RENSAREN.Client.Visualization;
	using RENSAREN.Client.Visualization.Agents;
	using RENSAREN.Client.Visualization.AIDebugging;
	using RENSAREN.Client.Visualization.Picker;
	using RENSAREN.Core.Compatibility.Logging;
	using RENSAREN.Core.Compatibility.Math;
	using RENSAREN.UnityCommons.Input;

	using GameSkillMode = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills.SkillMode;

	public abstract class ASelectionManager : ISelection, System.IDisposable
	{
		#region fields and properties

		/// <summary>
		/// Holds the current active entity, its active skill and its PlayerId. Ownership checks in
		/// this class compare a ControlComponent's PlayerId against this PlayerId, not against
		/// ClientPlayerId.
		/// </summary>
		protected readonly IUpdatableActiveEntity mActiveEntity;

		protected readonly IActiveTeam mActiveTeam;

		protected readonly IActivitySystem mActivitySystem;

		protected readonly EntitySystem mEntitySystem;

		protected readonly IGameworldInstance mGameworldInstance;

		protected readonly IHighlightingController mHighlightingController;

		protected readonly ISelectionVisualization mSelectionVisualization;

		/// <summary>
		/// Set from the activity's visualization flags in OnBusy and cleared in OnReady. While
		/// true, IsMyTurn is false.
		/// </summary>
		protected readonly ObservableBool mIsBusy = new ObservableBool(false);

		/// <summary>
		/// Set and cleared alongside mIsBusy, but IsMyTurn does not read it. It is only exposed
		/// through InputIsBusy.
		/// </summary>
		protected readonly ObservableBool mInputIsBusy = new ObservableBool(false);

		/// <summary>
		/// Once OnMissionEnd sets this, Enable refuses and IsMyTurn stays false. Nothing in this
		/// class sets it back.
		/// </summary>
		protected readonly ObservableBool mMissionEnded = new ObservableBool();

		/// <summary>
		/// Starts as Undefined in the constructor and is written only through SetCurrentSkillMode.
		/// </summary>
		protected readonly ObservableVariable<SkillMode> mCurrentSkillMode = new ObservableVariable<SkillMode>();

		/// <summary>
		/// Null until SetActiveTeam runs. Its order drives cycling in SelecteNextAgent and the
		/// 1-based numbering in SelectAgentByIndex.
		/// </summary>
		protected List<IGenericVisualEntity> mActivatableTeamMembers;

		/// <summary>
		/// Null until SetActiveTeam runs. While null, MyControlledEntitiesOfActiveTeam is empty, so
		/// IsMyTurn is false.
		/// </summary>
		protected IEntityGroup mActiveEntityGroup;

		/// <summary>
		/// Set by Disable and cleared by Enable. OnReady only hides the visualization while it is
		/// set.
		/// </summary>
		protected bool mIsDisabled = false;

		protected List<IGenericVisualEntity> mNonActivatableTeamMembers;

		protected readonly IVisualEntityRegistry mVisualEntityRegistry;

		/// <summary>
		/// Disposed once and set to null in Dispose, so a second Dispose skips it.
		/// </summary>
		private System.IDisposable mPointerPositionSubscription;

		protected readonly IPointerObserver mPointerObserver;

		/// <summary>
		/// Used only to pick one bark when a skill activation fails.
		/// </summary>
		private readonly IRandomNumberGenerator mVisualRandomGenerator;

		/// <summary>
		/// Assigned only through SetTwoWaySkillConfirmation. Every use dereferences it directly.
		/// </summary>
		private ITwoWaySkillConfirmation mTwoWaySkillConfirmation;

		/// <summary>
		/// Set when the chosen character has zero standard actions. While true, a SetActiveTeam
		/// call for the same group returns at once, so the selection stays on that character.
		/// </summary>
		private bool mSelectedCharacterWithNoApLeft;

		#endregion

		// ---------------------------------------------------------------------------------------------------

		#region (De)Initialisation

		public ASelectionManager(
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
		{
			// Separate generator for cosmetic choices, so barks do not draw from any gameplay
			// random source.
			mVisualRandomGenerator = new XORShiftRandomNumberGenerator();
			MissionCommands = missionCommands;
			mEntitySystem = gameworldInstance.MetaSystemsContext.EntitySystem;
			mGameworldInstance = gameworldInstance;
			mHighlightingController = highlightingController;
			mSelectionVisualization = selectionVisualization;
			ClientPlayerId = clientPlayerId;
			mActiveEntity = activeEntity;
			RestingSkillSelectedEntity = new SelectedEntity();
			HoveredEntity = new SelectedEntity();
			StaticData = staticData;
			mActivitySystem = gameworldInstance.ActivitySystem;
			mActiveTeam = activeTeam;
			mVisualEntityRegistry = visualEntityRegistry;
			mPointerObserver = pointerObserver;

			this.mCurrentSkillMode.Value = GameSkillMode.Undefined;

			// Unsubscribed in Dispose. Every skill update forces a full visualization refresh
			// through OnActiveSkillUpdated.
			mActiveEntity.ActiveSkill.OnActiveSkillUpdated += this.OnActiveSkillUpdated;
			// Each pointer move calls OnMousePositionChanged. The subscription handle is kept so
			// Dispose can end it.
			mPointerPositionSubscription = pointerTracker.PointerPositionChanges.Subscribe(this.OnMousePositionChanged);
			this.Targets = targets;

			// CurrentTarget is read through Targets, so this line depends on Targets having been
			// assigned just above.
			CurrentTarget.OnTargetResultChanged += OnTargetResultsChanged;
			// Also goes through Targets and puts it into SelectedItem mode.
			SetDefaultTargetMode();
		}

		public IMissionCommands MissionCommands { get; private set; }

		public IStaticData StaticData { get; }

		public PointerPosition CurrentPointerPosition { get; private set; }

		public ISelectedEntity RestingSkillSelectedEntity { get; }

		public ISelectedEntity HoveredEntity { get; }

		public ISelectedTarget CurrentTarget => Targets.CurrentTarget;

		public IVisualizationManager VisualizationManager { get; set; }

		public ITargets Targets { get; private set; }

		public IActiveEntity ActiveEntity { get { return this.mActiveEntity; } }

		public IActiveTeam ActiveTeam { get { return this.mActiveTeam; } }

		public void OnMissionEnd()
		{
			// The flag is set before disabling, so any later Enable call is rejected with a
			// warning.
			mMissionEnded.Value = true;
			Disable();
		}

		#endregion

		// ---------------------------------------------------------------------------------------------------

		#region Public Properties

		public IGenericVisualEntity FirstTeamMember
		{
			get
			{
				// Merges both member lists (Union drops duplicates) and returns the first one
				// owned by the active entity's player, or null. Both lists must have been filled
				// by SetActiveTeam first.
				return this.mActivatableTeamMembers
						   .Union(this.mNonActivatableTeamMembers)
						   .FirstOrDefault(member => member.Entity.TryGetComponent<ControlComponent>(out var control) && control.PlayerId == this.mActiveEntity.PlayerId);
			}
		}

		/// <summary>
		/// Scans every entity that has a ControlComponent, not just the active group. When none
		/// matches, the result is the key of a default pair.
		/// </summary>
		public Entity FirstOwnedMember => this.mEntitySystem.GetEntitiesAndComponent<ControlComponent>().FirstOrDefault(pair => pair.Value.PlayerId == this.mActiveEntity.PlayerId).Key;

		public int ClientPlayerId { get; private set; }

		public IObservableValue<bool> IsBusy { get { return this.mIsBusy; } }

		public IObservableValue<bool> InputIsBusy { get { return this.mInputIsBusy; } }

		public IObservableValue<bool> MissionEnded { get { return this.mMissionEnded; } }

		public IObservableValue<SkillMode> SkillMode { get { return this.mCurrentSkillMode; } }

		public IObservableValue<TargetMode> TargetMode { get { return this.Targets.CurrentTargetMode; } }

		protected IEnumerable<Entity> MyControlledEntitiesOfActiveTeam
		{
			get
			{
				// The filter is lazy, so each enumeration reflects current control. A null group
				// yields an empty array.
				return mActiveEntityGroup == null
							   ? new Entity[0]
							   : mActiveEntityGroup.Where(entity => entity.TryGetComponent<ControlComponent>(out var playerId) && playerId.PlayerId == mActiveEntity.PlayerId);
			}
		}

		/// <summary>
		/// Stops at the first entity that still has standard actions and is not dead, despawned or
		/// unconscious. An empty or null group gives false.
		/// </summary>
		public bool HasAnyOfMyControlledEntitiesStandardActionsLeft()
		{
			bool res = false;
			foreach (Entity entity in MyControlledEntitiesOfActiveTeam)
			{
				if (entity.HasRemainingStandardActions() && !entity.IsAgentDeadOrDespawnedOrUnconscious())
				{
					res = true;
					break;
				}
			}

			return res;
		}

		#endregion

		// ---------------------------------------------------------------------------------------------------

		#region Public Interface

		public void SetActiveTeam(IEntityGroup entityGroup, IEnumerable<IGenericVisualEntity> activatableTeamMembers, IEnumerable<IGenericVisualEntity> nonActivatableTeamMembers, bool isStartTurn = false)
		{
			// Keeps a character with no actions left selected while the same group stays active.
			// Any other group resets the flag below.
			if (this.mSelectedCharacterWithNoApLeft && this.mActiveEntityGroup == entityGroup)
			{
				return;
			}

			this.mSelectedCharacterWithNoApLeft = false;
			this.mActiveEntityGroup = entityGroup;
			this.mActivatableTeamMembers = activatableTeamMembers.ToList();
			this.mNonActivatableTeamMembers = nonActivatableTeamMembers.ToList();

			// At turn start, cached reachable ranges from the previous turn are dropped.
			if (isStartTurn)
			{
				this.mGameworldInstance.ReachableRangesCalculator.InvalidateCache();
			}

			// A new active entity is picked when none is active, when the current one is not
			// activatable, or at every turn start. Otherwise the current one is kept.
			if ((this.mActiveEntity.Entity == null || !this.mActivatableTeamMembers.ContainsAotCompatible(this.mActiveEntity.VisualEntity)) || isStartTurn)
			{
				ITeamEntity nextTeamEntity = this.mActiveTeam.GetNextActivePlayer();
				// Prefers the team's next active player. Without one, it takes the first
				// activatable member that is owned and alive and conscious. If neither exists,
				// nextPlayer is null and the active entity is cleared.
				IGenericVisualEntity nextPlayer = nextTeamEntity == null
														  ? this.mActivatableTeamMembers.Where(this.IsSelectable).FirstOrDefaultAotCompatible()
														  : this.mActivatableTeamMembers.FirstOrDefaultAotCompatible(member => member.Entity.Id == nextTeamEntity.Entity.Id);
				if (!this.mActiveEntityGroup.IsAIControlled)
				{
					// Human-controlled groups restore only the rotation part of a camera snapshot
					// (move false, zoom false, rotate true).
					this.PopCameraSnapShot(false, false, true, nextPlayer?.Entity);
				}
				this.SetActiveEntity(nextPlayer, true, false);
			}
			else
			{
				if (!this.mActiveEntityGroup.IsAIControlled)
				{
					this.PopCameraSnapShot(false, false, true, null);
				}
				this.SetActiveEntity(this.mActiveEntity.VisualEntity, false, false);
			}

			// Listeners are told about the team only after the active entity has been settled.
			this.mActiveTeam.ActiveTeamChanged(entityGroup, this.mActivatableTeamMembers, this.mNonActivatableTeamMembers, this.mActiveEntity, this);
		}

		public void SelectSkill(int skillID, Entity executingEntity = null)
		{
			if (!IsMyTurn())
			{
				return;
			}

			// Looks the skill up by id. Unlike the overload below, this does not skip re-selecting
			// the skill that is already active.
			var skill = StaticData.GameData.Skills[skillID];
			this.mActiveEntity.UpdateActiveSkill(skill, executingEntity);
			this.mSelectionVisualization.Update();
			SetSelectedSkillIndex(skill);
		}

		public void SelectSkill(SkillDefinition skill, Entity executingEntity = null, bool isDefault = false)
		{
			if (!IsMyTurn())
			{
				return;
			}

			// Re-selecting the skill that is already active is a no-op, so its configuration and
			// targets are not reset. A null skill falls through and clears the selection.
			if (this.mActiveEntity?.ActiveSkill != null && skill != null && this.mActiveEntity.ActiveSkill.Skill?.Id == skill.Id)
			{
				return;
			}

			mActiveEntity.UpdateActiveSkill(skill, executingEntity, isDefault);
			mSelectionVisualization.Update();
			SetSelectedSkillIndex(skill);
		}

		public bool ShouldActivateOnClick(IVisualEntity visualEntity)
		{
			if (visualEntity == null)
			{
				return false;
			}

			// True only while no skill or the default skill is selected, the entity is in the
			// active group, and it is in the activatable list.
			return IsCurrentlySelectable(visualEntity.Entity) && IsActivatable(visualEntity);
		}

		public void CycleMovementMode()
		{
			if (!IsMyTurn())
			{
				return;
			}

			mActiveEntity.CycleMovementMode();
			// Passes false, so an invalid target is cleared but the default skill is not
			// re-selected. This path never reads CurrentPointerPosition.
			ReEvaluateActiveTarget(mActiveEntity.ActiveSkill, false);
		}

		public void CycleSkillConfiguration()
		{
			if (!IsMyTurn())
			{
				return;
			}

			mActiveEntity.CycleSkillConfiguration();
			ReEvaluateActiveTarget(mActiveEntity.ActiveSkill, false);
		}

		public void Dispose()
		{
			(this.mActiveEntity as System.IDisposable)?.Dispose();
			this.mHighlightingController.Dispose();
			this.mTwoWaySkillConfirmation.Dispose();
			this.CurrentTarget.OnTargetResultChanged -= this.OnTargetResultsChanged;
			this.Targets.Dispose();
			this.mActiveEntity.ActiveSkill.OnActiveSkillUpdated -= this.OnActiveSkillUpdated;
			if (this.mPointerPositionSubscription != null)
			{
				this.mPointerPositionSubscription.Dispose();
				this.mPointerPositionSubscription = null;
			}
		}

		public void Disable()
		{
			mIsDisabled = true;
			// Hides the visualization and pauses highlighting until Enable runs. The flag also
			// makes IsMyTurn false.
			mSelectionVisualization.Hide();
			mHighlightingController.Pause();
		}

		public void Enable()
		{
			if (this.mMissionEnded.Value)
			{
				Logger.Default.Warning("Something tried to Enable Selection despite Mission End!");
				return;
			}
			// Reachable ranges are recomputed, and the visualization is refreshed with the true
			// argument, before highlighting resumes.
			mIsDisabled = false;
			mActiveEntity.UpdateReachableRanges();
			mSelectionVisualization.Update(true);
			mHighlightingController.Resume();
		}

		public void PreviousEquippableItem()
		{
			Entity entity = this.ActiveEntity.Entity;
			if (entity != null)
			{
				using (new VisualizationUnitPublisher(this.mGameworldInstance))
				{
					// Sends skill 400 with the active entity as both target and executor at its
					// own grid cell, inside a visualization publishing scope. Nothing happens
					// without an active entity.
					this.MissionCommands.ActivateSkill(
						400,
						entity,
						entity.GetAgentGridPosition(),
						entity,
						null);
				}
			}
		}

		public bool NextEquippableItem()
		{
			Entity entity = this.ActiveEntity.Entity;
			if (entity != null)
			{
				using (new VisualizationUnitPublisher(this.mGameworldInstance))
				{
					// Same as PreviousEquippableItem but with skill 401. The method returns false
					// on every path.
					this.MissionCommands.ActivateSkill(
						401,
						entity,
						entity.GetAgentGridPosition(),
						entity,
						null);
				}
			}
			return false;
		}

		public virtual void SetActiveEntity(IGenericVisualEntity newActiveEntity, bool moveCameraToPosition = true, bool checkIfNewEntityHasAPLeft = false)
		{
			if (moveCameraToPosition && newActiveEntity != null)
			{
				// The camera moves before the ownership check, so clicking an entity the player
				// does not own still focuses it.
				MoveCameraToEntity(newActiveEntity.Entity, newActiveEntity.Entity, CameraMovementType.MoveTo);
			}

			// Only null or entities owned by the active player become active. Others change
			// nothing beyond the camera.
			if (newActiveEntity == null || IsControlledByMyPlayer(newActiveEntity.Entity))
			{
				using (new VisualizationUnitPublisher(this.mGameworldInstance))
				{
					// The change runs inside a publishing scope, so visualization items raised
					// while switching are published together.
					this.mActiveEntity.SetActiveEntity(newActiveEntity);
				}
				this.mSelectionVisualization.Update(true);
				
				SetRestingSkillSelectedEntity(newActiveEntity);
				// The current target is cleared only if, after the switch, the active visual
				// entity differs from the one requested.
				if (this.ActiveEntity.VisualEntity != newActiveEntity)
				{
					SetCurrentTarget(null);
				}
			}

			if (checkIfNewEntityHasAPLeft)
			{
				var visualEntity = (IVisualEntity)newActiveEntity;
				if (visualEntity != null)
				{
					// Records whether the new character has zero standard actions, which makes a
					// later SetActiveTeam for the same group return early.
					this.mSelectedCharacterWithNoApLeft = visualEntity.CharacterViewModel.StandardActions.Value == 0;
				}
			}
		}

		public abstract void MoveCameraToEntity(Entity sourceEntity, Entity targetEntity, CameraMovementType cameraMovementType);

		public abstract void EnableBorderScrolling(bool enable);

		public abstract void SetStance(int activityId);

		public abstract void SelectNextSkill();

		public abstract void InteractWith(IntVector2D cellPosition);

		public abstract void InteractWith(IGraphNode graphNode);

		public void SetCurrentTarget(IGenericVisualEntity newTarget)
		{
			this.Targets.SetCurrentTarget(newTarget);
		}

		public void SetRestingSkillSelectedEntity(IGenericVisualEntity newSelectedEntity)
		{
			// Skips SetTarget when the value is unchanged, so listeners only hear about real
			// changes.
			if (this.RestingSkillSelectedEntity.VisualEntity != newSelectedEntity)
			{
				this.RestingSkillSelectedEntity.SetTarget(newSelectedEntity);
			}
		}

		public void SetHoveredEntity(IGenericVisualEntity entity)
		{
			this.HoveredEntity.SetTarget(entity);
		}

		public void SelectAgentByEntityId(int id, bool moveCameraToPosition = true)
		{
			SelectVisualEntityById(id, moveCameraToPosition);
		}

		public void SelectAgentByIndex(int currentSelectedCharacter)
		{
			if (!IsMyTurn())
			{
				return;
			}

			// Positions are 1-based. For example, 1 picks the first activatable member, while 0 or
			// a value past the count gives null and nothing happens.
			Entity entity = GetTeamMemberAtPosition(currentSelectedCharacter);
			if (entity == null)
			{
				return;
			}

			SelectAgentByEntityId(entity.Id);
		}

		public void SelectAgentRelativeToMain(int relativeSelected)
		{
			if (!IsMyTurn())
			{
				return;
			}

			// Uses the same 1-based numbering, but over team entities controlled by this player,
			// and returns null for any that are not marked Selectable.
			Entity entity = GetControllableAndSelectableTeamMemberAtPosition(relativeSelected);
			if (entity == null)
			{
				return;
			}

			SelectAgentByEntityId(entity.Id);
		}

		public void SelectPreviousControllableAgent(bool autoFocusCharacterOnSelect = true)
		{
			SelectControllableAgent(-1, autoFocusCharacterOnSelect);
		}

		public void SelectNextControllableAgent(bool autoFocusCharacterOnSelect = true)
		{
			SelectControllableAgent(+1, autoFocusCharacterOnSelect);
		}

		public bool IsControlledByMyPlayer(Entity entity)
		{
			if (entity == null)
			{
				return false;
			}

			if (!entity.TryGetComponent(out ControlComponent control))
			{
				return false;
			}

			// Compares against the active entity's PlayerId. Entities without a ControlComponent
			// are never counted as controlled.
			return control.PlayerId == this.mActiveEntity.PlayerId;
		}

		public void EndTurn(int endTurnActivity)
		{
			if (!IsMyTurn() || !IsActiveEntityControlledByMyPlayer())
			{
				return;
			}

			// A camera snapshot is pushed before the turn ends. SetActiveTeam later pops a
			// snapshot for human-controlled groups.
			PushCameraSnapshop();
			MissionCommands.EndTurn(endTurnActivity);
		}

		public void SelecteNextAgent()
		{
			if (!IsMyTurn())
			{
				return;
			}

			// Finds the active member's index in the activatable list. SingleOrDefault throws if
			// the same entity appears twice.
			var current = mActivatableTeamMembers
				   .Select((entity, index) => new { entity, index })
				   .SingleOrDefault(a => a.entity == this.mActiveEntity.VisualEntity);

			if (current == null)
			{
				// If the active entity is not activatable, the camera just recenters on it and
				// nothing is switched.
				if (this.mActiveEntity.VisualEntity != null)
				{
					this.MoveCameraToEntity(this.mActiveEntity.VisualEntity.Entity, this.mActiveEntity.VisualEntity.Entity, CameraMovementType.MoveTo);
				}
				return;
			}

			// Wraps to the front. For example, with 3 members and current index 2, (2 + 1) % 3 =
			// 0.
			IGenericVisualEntity nextEntity =
				this.mActivatableTeamMembers.ElementAt(
					(current.index + 1) % this.mActivatableTeamMembers.Count());

			SetActiveEntityWithTeamUpdate(nextEntity);
			SetCurrentTarget(null);
		}

		public void SelectDefaultSkill()
		{
			SkillDefinition skill = null;
			if (this.mActiveEntity.VisualEntity != null
				&& this.mActiveEntity.VisualEntity.Entity.TryGetComponent(out SkillLoadoutComponent loadout))
			{
				// Without a visual entity or a skill loadout, skill stays null, and SelectSkill
				// then clears the active skill.
				skill = loadout.CurrentDefaultSkill;
			}

			this.SelectSkill(skill, null, true);
		}

		public bool SetUiIsBusy(Activity activity)
		{
			// A missing activity or missing flags count as busy, so OnBusy() with no argument
			// blocks both UI and input.
			return activity == null || activity.VisualizationFlags == null || activity.VisualizationFlags.SetUiIsBusy;
		}

		public bool SetInputIsBusy(Activity activity)
		{
			return activity == null || activity.VisualizationFlags == null || activity.VisualizationFlags.SetInputIsBusy;
		}

		public virtual void OnBusy(Activity activity = null)
		{
			bool uiIsBusy = SetUiIsBusy(activity);
			bool inputIsBusy = SetInputIsBusy(activity);

			// Both observables are written on every call, even when unchanged.
			mIsBusy.Value = uiIsBusy;
			mInputIsBusy.Value = inputIsBusy;

			this.mActiveEntity.OnBusy();

			// Selection visuals stay hidden and highlighting stays paused until OnReady resumes
			// them.
			this.mSelectionVisualization.Hide();
			this.mHighlightingController.Pause();
		}

		public virtual void OnReady()
		{
			// Subclasses can return true here to leave the busy state in place entirely.
			if (IsBlockingOnReady())
			{
				return;
			}

			// Cached reachable ranges are dropped before anything is re-evaluated.
			this.mGameworldInstance.ReachableRangesCalculator.InvalidateCache();

			this.mActiveEntity.OnReady();
			this.mIsBusy.Value = false;
			this.mInputIsBusy.Value = false;
			// While disabled, the visualization is only hidden. The end of the action is not
			// confirmed and the skill is not re-checked.
			if (mIsDisabled)
			{
				this.mSelectionVisualization.Hide();
			}
			else
			{
				this.MissionCommands.ConfirmEndOfAction();

				IActiveSkill activeSkill = this.ActiveEntity.ActiveSkill;
				// Targets are recomputed for the current skill and configuration before any of the
				// checks below read them.
				activeSkill.EvaluateAvailableTargets(this.ActiveEntity.VisualEntity, activeSkill.Skill, activeSkill.SkillConfigurationIndex);
				bool selectionIsHandled = false;
				// The skill is only re-checked when a pointer position is known, because the reset
				// reads its cell and entity.
				if (CurrentPointerPosition != null)
				{
					this.mPointerObserver.Update(CurrentPointerPosition.ScreenPosition);
					// The skill is reset when there is none, when a required target is now down,
					// when it lacks the KeepSkillSelectedIfAffordable tag, or when it is no longer
					// affordable. Skills without that tag are therefore dropped after every
					// action.
					if (activeSkill.Skill == null || TargetBecameUnavailable(activeSkill)
						|| !KeepSkillSelectedIfAffordable(activeSkill)
						|| !IsCurrentSkillStillAffordable(activeSkill))
					{
						this.RemoveTargetAndSetDefaultSkill();
						selectionIsHandled = true;
					}

					// After a reset the default skill is active, so ReEvaluateActiveTarget returns
					// false. selectionIsHandled then stops a second reset. Without a reset, a
					// false result (no current target) also leads to a reset.
					if (!this.ReEvaluateActiveTarget(activeSkill) && !selectionIsHandled)
					{
						this.RemoveTargetAndSetDefaultSkill();
					}
				}
			}

			mActiveEntity.UpdateReachableRanges();
			mHighlightingController.Resume();
		}

		protected virtual bool IsBlockingOnReady()
		{
			return false;
		}

		private bool TargetBecameUnavailable(IActiveSkill activeSkill)
		{
			// Only counts when the skill's mode needs targets and a target is set. A null target
			// counts as still available.
			bool skillModeRequiresTargets = SkillModus.SkillModeRequiresTargets(activeSkill.Skill.SkillMode);
			bool currentTargetIsDead = CurrentTarget.Entity != null && CurrentTarget.Entity.IsAgentDeadOrDespawnedOrUnconsciousOrInShock();
			return skillModeRequiresTargets && currentTargetIsDead;
		}

		private bool IsCurrentSkillStillAffordable(IActiveSkill activeSkill)
		{
			ISkillLoadoutComponent currentLoadout = this.ActiveEntity.GetCurrentSkillLoadout();
			bool loadoutContainsSkill = currentLoadout != null && currentLoadout.AvailableSkills.Contains(activeSkill.Skill);
			// Base costs are checked for the selected weapon with an empty ActionCost as the extra
			// cost. The skill must also still be in the current loadout.
			bool baseCostsAreAffordable = activeSkill.Skill != null
										  && this.ActiveEntity.AreBaseCostsAffordableForSelectedWeapon(
											  activeSkill.Skill.Activity.Cost,
											  activeSkill.Skill.Id,
											  activeSkill.SkillConfigurationIndex,
											  new ActionCost());
			return loadoutContainsSkill && baseCostsAreAffordable;
		}

		private bool KeepSkillSelectedIfAffordable(IActiveSkill activeSkill)
		{
			// Checks for the exact tag string on the skill definition.
			return activeSkill.Skill != null && activeSkill.Skill.Tags.Contains<string>("KeepSkillSelectedIfAffordable");
		}

		private void RemoveTargetAndSetDefaultSkill()
		{
			this.ExitSkillMode();
			this.SetCurrentTarget(null);

			// Requires CurrentPointerPosition to be non-null, which OnReady checks before calling
			// here.
			Entity pointerVisualEntity = this.CurrentPointerPosition.VisualEntity?.Entity;
			if (pointerVisualEntity == this.ActiveEntity.Entity)
			{
				// When the pointer is over the active entity itself, it is treated as no entity,
				// so the pointer's cell decides the default skill.
				pointerVisualEntity = null;
			}

			this.SelectDefaultSkill(this.CurrentPointerPosition.CellCoordinate, pointerVisualEntity);
		}

		private bool ReEvaluateActiveTarget(IActiveSkill activeSkill, bool exitSkillModeIfNoValidTarget = true)
		{
			// Only applies to a non-default skill with a current target. It returns true whenever
			// that holds, whatever the outcome.
			if (!activeSkill.IsDefaultSkillSelected && CurrentTarget.VisualEntity != null)
			{
				Dictionary<IGenericVisualEntity, ActivityEvaluationResult> targetResult = activeSkill.SuccessfullTargets;
				// With no successful targets the target is cleared, and the default skill is
				// picked for the pointer only when exitSkillModeIfNoValidTarget is true.
				if (targetResult.Count == 0)
				{
					this.SetCurrentTarget(null);

					if (exitSkillModeIfNoValidTarget)
					{
						this.SelectDefaultSkill(this.CurrentPointerPosition.CellCoordinate, CurrentPointerPosition.VisualEntity?.Entity);
					}
				}
				else
				{
					// A target that is no longer valid is replaced by the next one. In both
					// branches the active skill is re-applied with its executing entity and the
					// visualization refreshed.
					if (!targetResult.ContainsKey(CurrentTarget.VisualEntity))
					{
						this.SelectNextTarget();
						this.mActiveEntity.UpdateActiveSkill(activeSkill.Skill, activeSkill.ExecutingEntity);
						this.mSelectionVisualization.Update();
					}
					else
					{
						this.mActiveEntity.UpdateActiveSkill(activeSkill.Skill, activeSkill.ExecutingEntity);
						this.mSelectionVisualization.Update();
					}
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Selects the previous usable skill in the Skill Loadout.
		/// </summary>
		public void SelectPreviousSkill()
		{
			// Steps backwards with wrap-around, for example with a count of 4 and a current index
			// of 0 the next index is 3. Position and area skills stop the loop at once. Other
			// skills stop only if a dry run succeeds, and if none do the loop ends back on the
			// current skill. When the current skill is not in the list, the search starts as if
			// the first skill were the current one.
			List<SkillDefinition> skillLoadOutSelectableSkills = mActiveEntity.GetCurrentSkillLoadout().AvailableSkills;
			int currentIndex = System.Math.Max(0, skillLoadOutSelectableSkills.IndexOf(this.ActiveEntity.ActiveSkill.Skill));
			int nextIndex = currentIndex - 1;

			if (nextIndex < 0)
			{
				nextIndex = skillLoadOutSelectableSkills.Count - 1;
			}

			while (nextIndex != currentIndex && !this.SkillIsPositionOrAoE(skillLoadOutSelectableSkills[nextIndex]))
			{
				// The dry run uses configuration 0 for each candidate skill.
				if (this.ActiveEntity.DryRunSkillSuccessfulForAllVisibleEntities(skillLoadOutSelectableSkills[nextIndex].Id, 0))
				{
					break;
				}

				nextIndex = nextIndex - 1;
				if (nextIndex < 0)
				{
					nextIndex = skillLoadOutSelectableSkills.Count - 1;
				}
			}

			this.SelectSkill(skillLoadOutSelectableSkills[nextIndex].Id);
			// The default target is set after the skill change, so it is chosen from the new
			// skill's targets.
			this.SetDefaultActiveTarget();
		}

		/// <summary>
		/// Selection via Input with "keyboard"
		/// </summary>
		public void SelectSkillByTag(string tag)
		{
			if (!this.IsMyTurn())
			{
				return;
			}

			if (this.mActiveEntity == null)
			{
				return;
			}

			// Looks the skill up by tag for the active entity. A null result means no skill
			// matched, and nothing changes.
			SkillDefinition skill = this.mGameworldInstance.SkillSystem.GetSkillByTag(this.mActiveEntity.Entity, tag);

			if (skill == null)
			{
				return;
			}

			SelectSkill(skill);
			SetDefaultActiveTarget();
		}

		/// <summary>
		/// Selection via Input with "keyboard"
		/// </summary>
		public void SelectSkillByIndex(int skillIndex)
		{
			if (!IsMyTurn())
			{
				return;
			}

			// -1 means leaving the current skill. The target is cleared and the default skill is
			// chosen, based on the pointer when one is known.
			if (skillIndex == -1)
			{
				SetCurrentTarget(null);
				if (CurrentPointerPosition == null)
				{
					SelectDefaultSkill();
					return;
				}

				SelectDefaultSkill(CurrentPointerPosition.CellCoordinate, CurrentPointerPosition.VisualEntity?.Entity);
				return;
			}

			if (this.mActiveEntity == null)
			{
				return;
			}

			SkillLoadoutComponent skillLoadout = this.mActiveEntity.Entity.GetComponent<SkillLoadoutComponent>();
			// Indices outside the loadout are ignored. The -1 case has already returned above.
			if (skillIndex < 0 || skillLoadout.AvailableSkills.Count <= skillIndex)
			{
				return;
			}

			SkillDefinition skill = skillLoadout.AvailableSkills[skillIndex];
			// Same filter as SelectPreviousSkill: position or area skills always pass, and others
			// need a successful dry run with configuration 0.
			if (this.SkillIsPositionOrAoE(skill) || this.mActiveEntity.DryRunSkillSuccessfulForAllVisibleEntities(skill.Id, 0))
			{
				// Selects by loadout index rather than by definition, then picks the default
				// target before refreshing the visualization.
				this.mActiveEntity.UpdateActiveSkill(skillIndex, null);
				this.SetDefaultActiveTarget();
				this.mSelectionVisualization.Update();
			}
		}

		public Entity GetSelectedItem()
		{
			return this.mGameworldInstance.MetaSystemsContext.EquipmentSystem.GetCurrentSelectedItem(this.ActiveEntity.Entity);
		}

		public void OnSelectedItemChanged(Entity item)
		{
			this.mActiveEntity.InvokeSelectedItemChanged();
			// While a skill mode is open the current skill is kept. Otherwise the skill is
			// re-picked for the pointer's cell and entity.
			if (!this.mTwoWaySkillConfirmation.IsSkillModusActive())
			{
				this.SelectSkillForCurrentPosition();
			}
		}

		private void SelectSkillForCurrentPosition()
		{
			// Without a known pointer there is nothing to choose a skill for.
			if (this.CurrentPointerPosition == null)
			{
				return;
			}

			var cursorPosition = this.CurrentPointerPosition.CellCoordinate;
			Entity pointerVisualEntity = null;
			if (this.CurrentPointerPosition.VisualEntity != null)
			{
				pointerVisualEntity = this.CurrentPointerPosition.VisualEntity.Entity;
			}

			this.mActiveEntity.SelectSkillFor(cursorPosition, pointerVisualEntity);
		}

		private void TryUpdateSkillMode()
		{
			IGenericVisualEntity target = this.CurrentTarget.VisualEntity;
			if (target != null)
			{
				// Picks the skill for the target's own cell and entity. Skill mode is left when
				// the target has no successful results.
				SkillDefinition skill = this.ActiveEntity.SelectSkillFor(target.Entity.GetAgentGridPosition(), target.Entity);
				if (this.Targets.HasSuccessfullTargetResults(target))
				{
					// Skill mode is entered only for a skill with a real mode. Undefined keeps the
					// current state.
					if (skill.SkillMode != GameSkillMode.Undefined)
					{
						this.SetCurrentTarget(target);
						this.SelectSkill(skill);
						this.EnterSkillModeOfActiveSkill();
					}
				}
				else
				{
					this.ExitSkillMode();
				}
			}
		}

		public void SetCurrentSkillMode(SkillMode mode)
		{
			// Border scrolling is turned off while aiming in Attack mode so the camera stays on
			// the target.
			bool borderScrollingCanBeEnabled = mode != GameSkillMode.Attack;
			this.EnableBorderScrolling(borderScrollingCanBeEnabled);

			this.mCurrentSkillMode.Value = mode;
		}

		public void SetTwoWaySkillConfirmation(ITwoWaySkillConfirmation confirmation)
		{
			this.mTwoWaySkillConfirmation = confirmation;
		}

		public void EnterSkillModeOfActiveSkill()
		{
			this.mTwoWaySkillConfirmation.EnterSkillModeOfActiveSkill();
		}

		public void EnterSkillModeWithTargetMode(SkillDefinition skill, Entity executingEntity, TargetMode mode)
		{
			// The item is equipped first, then the skill is selected with it as executing entity.
			// Target mode is set before skill mode is entered, and the first valid target is
			// picked last.
			this.mGameworldInstance.MetaSystemsContext.EquipmentSystem.SelectItem(executingEntity, this.mActiveEntity.Entity);
			this.SelectSkill(skill, executingEntity);
			this.SetTargetMode(mode);
			this.EnterSkillModeOfActiveSkill();
			this.SelectFirstTargetOfActiveSkill();
		}

		public void SetDecoyItem(Entity item)
		{
			IVisualEntity visualEntity = null;
			// Only entities with a registered visual get the decoy set on their selected-item view
			// model.
			if (this.mActiveEntity.Entity != null && this.mVisualEntityRegistry.TryGet(this.mActiveEntity.Entity.Id, out visualEntity))
			{
				visualEntity.SelectedItemViewModel?.SetDecoyItem(item);
			}
		}

		public void SelectFirstTargetOfActiveSkill()
		{
			IActiveSkill currentSkill = this.ActiveEntity.ActiveSkill;
			if (currentSkill.Skill != null)
			{
				// The target may be null. SetActiveTargetAndMoveCamera then only recenters the
				// camera in Attack or AoE mode.
				IGenericVisualEntity target = this.TryGetFirstSuccessfullTarget(currentSkill.Skill);
				this.SetActiveTargetAndMoveCamera(target);
			}
		}

		public void EnterSkillMode(SkillMode mode)
		{
			this.mTwoWaySkillConfirmation.EnterSkillMode(mode);
		}

		public void PushCameraSnapshop()
		{
			// Runs the push-snapshot trigger activity on the client with the active entity as
			// source, target and only affected entity. VisualizationManager must be set before
			// this is called.
			IVisualizationItem visItem = mActivitySystem.RunTriggerActivityClientSide(GameLogicIDs.TriggerActivities.PushCameraSnapshot, new NullTriggerActivityContext(), this.ActiveEntity.Entity, this.ActiveEntity.Entity, new[] { this.ActiveEntity.Entity });

			// A null item means the activity produced nothing to show, so nothing is queued.
			if (visItem != null)
			{
				VisualizationManager.EnqueueVisualizationItem(visItem);
			}
		}

		public void LeaveSideStepping()
		{
			SideStepper.LeaveSideStepping(this.mGameworldInstance.RuntimeGrid, this.mGameworldInstance.CoverEvaluator, this.mActiveEntity.VisualEntity as IVisualEntity);
		}

		public void ExitSkillMode()
		{
			// Does nothing unless a skill mode is active. Otherwise it pops the mode, leaves side
			// stepping, and returns to the default skill.
			if (this.mTwoWaySkillConfirmation.IsSkillModusActive())
			{
				this.PopCurrentSkillMode();
				SideStepper.LeaveSideStepping(this.mGameworldInstance.RuntimeGrid, this.mGameworldInstance.CoverEvaluator, this.mActiveEntity.VisualEntity as IVisualEntity);
				// This goes through SelectSkillByIndex, so the return to the default skill only
				// happens when IsMyTurn holds.
				this.SelectSkillByIndex(-1);
			}
		}

		private void PopCameraSnapShot(bool executeMove, bool executeZoom, bool executeRotate, Entity entity = null)
		{
			if (entity == null)
			{
				// Falls back to the active entity. With neither, no snapshot is popped.
				entity = this.mActiveEntity.Entity;
			}

			if (entity == null)
			{
				return;
			}

			var contextData = new TriggerActivityContext(new Dictionary<string, float>(), new Dictionary<string, string>());
			// The three flags travel as 0 or 1 numbers in the trigger context.
			contextData.AddNumber(ContextEntries.SnapshotMove, executeMove.ToInt());
			contextData.AddNumber(ContextEntries.SnapshotZoom, executeZoom.ToInt());
			contextData.AddNumber(ContextEntries.SnapshotRotate, executeRotate.ToInt());

			IVisualizationItem visItem = mActivitySystem.RunTriggerActivityClientSide(GameLogicIDs.TriggerActivities.PopCameraSnapshot, contextData, entity, entity, new[] { entity });

			if (visItem != null)
			{
				VisualizationManager.EnqueueVisualizationItem(visItem);
			}
		}

		public void PopCurrentSkillMode()
		{
			this.mTwoWaySkillConfirmation.Pop();
			// The skill's configuration is run again once the confirmation mode has been popped.
			this.mActiveEntity.ActiveSkill.RunSkillConfigAfterSkillExecution();
		}

		public void ConfirmSkillMode()
		{
			this.mTwoWaySkillConfirmation.Confirm();
		}

		public void ConfirmSkillModeIfHovered()
		{
			this.mTwoWaySkillConfirmation.ConfirmIfHoverd();
		}

		public void SelectDefaultSkill(IntVector2D position, Entity entity)
		{
			// Hovering a selectable team member while no or the default skill is selected picks
			// the loadout's default skill. Any other hover asks the active entity to choose a
			// skill for that cell and entity.
			if (this.IsCurrentlySelectable(entity))
			{
				this.SelectDefaultSkill();
			}
			else
			{
				// A cached locomotion system replaces the live one for this scope only, so path
				// queries during the choice can be cached.
				using (new LocomotionSystemReplacement(this.mGameworldInstance, new CachedLocomotionSystem(this.mGameworldInstance.LocomotionSystem)))
				{
					this.mActiveEntity.SelectSkillFor(position, entity);
				}

				this.SetSelectedSkillIndex(this.mActiveEntity.ActiveSkill.Skill);
			}

			this.mSelectionVisualization.Update();
		}

		public void SelectDefaultSkillAsync(IntVector2D position, Entity entity)
		{
			// Records the latest request. WorkerCompleted applies a result only if it matches
			// these three values.
			this.mCurrentActiveEntity = this.ActiveEntity;
			this.mCurrentPosition = position;
			this.mCurrentEntity = entity;
			// Hovering a selectable team member is handled synchronously, with no worker.
			if (this.IsCurrentlySelectable(entity))
			{
				SelectDefaultSkill();
				this.mSelectionVisualization.Update();
				return;
			}

			using (new LocomotionSystemReplacement(this.mGameworldInstance, new CachedLocomotionSystem(this.mGameworldInstance.LocomotionSystem)))
			{
				// Only one worker runs at a time. Every request is still queued below, and the
				// worker itself computes the skill for the request that started it.
				if (!this.mIsrunning)
				{
					
					this.mIsrunning = true;
					this.mBackgroundWorker = new BackgroundWorker();
					this.mBackgroundWorker.DoWork += (obj, e) => this.SelectSkillForAsync(position, entity, e);
					this.mBackgroundWorker.RunWorkerCompleted += this.WorkerCompleted;
					this.mBackgroundWorker.RunWorkerAsync();
				}
				
				this.mSelectSkillForQueue.Enqueue(new SelectSkillForEntry(position, entity, this.ActiveEntity));	
			}
		}

		private void WorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
		{
			SkillDefinition skill = (SkillDefinition)args.Result;
			// Stale results are dropped. For example, if the pointer moves to A and then B while
			// A's worker runs, the queue holds A and B and the latest request is B. A's result
			// arrives, entry A does not match B and is discarded.
			var entry = this.mSelectSkillForQueue.Count > 0 ? this.mSelectSkillForQueue.Dequeue() : null;
			if (entry != null && entry.ActiveEntity == this.mCurrentActiveEntity && entry.Position == this.mCurrentPosition && entry.Entity == this.mCurrentEntity)
			{
				this.mActiveEntity.ActiveSkill.Update(this.mActiveEntity.VisualEntity, skill, null, true);
				this.SetSelectedSkillIndex(this.mActiveEntity.ActiveSkill.Skill);
			}
			// The running flag is cleared before the next queued entry is handled.
			this.mIsrunning = false;

			// The next queued entry, B in the example, is then handled synchronously through
			// SelectDefaultSkill rather than by a new worker.
			entry = this.mSelectSkillForQueue.Count > 0 ? this.mSelectSkillForQueue.Dequeue() : null;
			if (entry != null)
			{
				this.SelectDefaultSkill(entry.Position, entry.Entity);
			}
		}

		/// <summary>
		/// State for the background default-skill selection. mCurrentEntity, mCurrentPosition and
		/// mCurrentActiveEntity hold the most recent request, which is the only one whose result is
		/// applied.
		/// </summary>
		private BackgroundWorker mBackgroundWorker;
		private bool mIsrunning;
		private Queue<SelectSkillForEntry> mSelectSkillForQueue = new Queue<SelectSkillForEntry>();
		private Entity mCurrentEntity;
		private IntVector2D mCurrentPosition;
		private IActiveEntity mCurrentActiveEntity;

		/// <summary>
		/// Snapshot of one request, compared field by field against the latest request when a
		/// worker finishes.
		/// </summary>
		private class SelectSkillForEntry
		{
			public IntVector2D Position;
			public Entity Entity;
			public IActiveEntity ActiveEntity;
			public SelectSkillForEntry(IntVector2D position, Entity entity, IActiveEntity activeEntity)
			{
				this.Position = position;
				this.Entity = entity;
				this.ActiveEntity = activeEntity;
			}
		}

		private void SelectSkillForAsync(IntVector2D position, Entity entity, DoWorkEventArgs e)
		{
			// Runs on the worker thread. The chosen skill is handed back through e.Result to
			// WorkerCompleted.
			SkillDefinition result = this.mActiveEntity.SelectSkillForAsync(position, entity);
			e.Result = result;
		}

		public void InteractWith(Entity entity)
		{
			if (entity == null)
			{
				return;
			}

			IGenericVisualEntity visualEntity;
			// Entities without a registered visual are logged as an error and ignored.
			if (this.mVisualEntityRegistry.TryGet(entity.Id, out visualEntity))
			{
				this.InteractWith(visualEntity);
				return;
			}

			Logger.Default.Error(nameof(ASelectionManager) + "." + nameof(ASelectionManager.InteractWith) +
								 "(): No visual entity for " + entity + " found");
		}

		public bool IsPromisingAttackMode()
		{
			var queriedSkill = this.ActiveEntity.ActiveSkill.Skill;
			var skillReferenceExists = queriedSkill != null;
			var skillIsAttack = skillReferenceExists && queriedSkill.SkillMode == GameSkillMode.Attack;
			// True when an attack skill is selected but no skill mode has been entered yet.
			return this.SkillMode.Value == GameSkillMode.Undefined && skillIsAttack;
		}

		public void InteractWith(IGenericVisualEntity targetEntity)
		{
			if (!this.IsMyTurn() || !this.IsActiveEntityControlledByMyPlayer())
			{
				// Outside this player's turn, or for an entity this player does not control,
				// clicks go only to the AI turn debug visualization.
				AIAgentTurnDebugVisualization.OnMouseClick(targetEntity);
				return;
			}

			bool isSelectableEntity = IsCurrentlySelectable(targetEntity.Entity) && IsActivatable(targetEntity);
			IEnumerable<Entity> successfulTargets = this.ActiveEntity.ActiveSkill.TargetResults.All.Select(p => p.Key.Entity);
			// A team member that appears in the active skill's target results counts as a target,
			// so the click uses the skill instead of switching to that member.
			bool playerWantsToClickOnTarget = this.ActiveEntity.ActiveSkill.Skill != null && successfulTargets.Contains(targetEntity.Entity);
			if (isSelectableEntity && !playerWantsToClickOnTarget)
			{
				SetActiveEntityWithTeamUpdate(targetEntity);
			}
			else
			{
				InteractWithTarget(targetEntity);
			}
		}

		private void InteractWithTarget(IGenericVisualEntity targetEntity)
		{
			// Despawned targets are ignored.
			if (targetEntity.Entity.IsAgentDespawned())
			{
				return;
			}

			if (targetEntity.Entity.IsInteractiveObject() && this.ActiveEntity.ActiveSkill == null)
			{
				Logger.Debug.Info("ASelectionManager.InteractWith(): Clicked on an interactive object with no skill selected");
				return;
			}

			int targetAreaId = 0;
			IGenericVisualEntity visualEntity = this.ActiveEntity.VisualEntity;
			// The target area id comes from the active entity's current target zone when one is
			// set. Otherwise it stays 0.
			if (visualEntity is IVisualEntity potentialVisualEntity && potentialVisualEntity.TargetZonesViewModel?.CurrentTargetZone?.Value != null)
			{
				targetAreaId = (visualEntity as IVisualEntity).TargetZonesViewModel.CurrentTargetZone.Value.Id;
			}

			// Prefers the original target position from the last pointer evaluation over the
			// target's own cell.
			var gridPosition = this.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult?.OriginalTargetPosition ?? targetEntity.Entity.GetAgentGridPosition();
			this.ActivateSkill(this.ActiveEntity.ActiveSkill.Skill, this.ActiveEntity.ActiveSkill.SkillConfigurationIndex, gridPosition, targetEntity.Entity, this.ActiveEntity.ActiveSkill.ExecutingEntity, targetAreaId);
		}

		#endregion

		// ---------------------------------------------------------------------------------------------------

		#region Target selection

		public IGenericVisualEntity GetFirstTarget()
		{
			return this.Targets.GetFirst();
		}

		public void SelectNextTarget()
		{
			var target = this.Targets.GetNext();
			SetActiveTargetAndMoveCamera(target);
		}

		public bool SetActiveTargetAndMoveCamera(IGenericVisualEntity visualEntity)
		{
			SetCurrentTarget(visualEntity);
			if (visualEntity != null && visualEntity.Entity != null)
			{
				// With a target, the active entity side-steps toward it using the line-of-sight
				// evaluator, and the camera frames the target. The method then returns true.
				SideStepper.SideStep(this.mGameworldInstance.RuntimeGrid, this.mGameworldInstance.LineOfSightEvaluator, this.mActiveEntity.VisualEntity as IVisualEntity, visualEntity.Entity, this.mActiveEntity.ActiveSkill.Skill);
				MoveCameraToEntity(this.mActiveEntity.Entity, visualEntity.Entity, this.GetMovementType());
				return true;
			}

			// Without a target, only Attack and AoE modes recenter on the active entity. Any other
			// mode returns false.
			if (this.mCurrentSkillMode.Value == GameSkillMode.Attack
				|| this.mCurrentSkillMode.Value == GameSkillMode.AoE)
			{
				MoveCameraToEntity(this.mActiveEntity.Entity, this.mActiveEntity.Entity, CameraMovementType.MoveTo);
				return true;
			}

			return false;
		}

		private CameraMovementType GetMovementType()
		{
			return CameraMovementType.MoveTo;
		}

		public void SelectPreviousTarget()
		{
			var target = this.Targets.GetPrevious();
			SetActiveTargetAndMoveCamera(target);
		}

		public void SetActiveTeam(IEntityGroup group, ActiveTeamType type)
		{
			// The activatable members go into the first list and the remaining non-despawned
			// members into the second. Members without a registered visual are skipped.
			var disabledMembers = group.GetActiviatableMembers().ToList();
			var executingMembers = group.Members
									   .Where(entity => !entity.IsAgentDespawned())
									   .Except(disabledMembers,
												   new AotCompatibleComparer<Entity>())
									   .ToList();

			var disabledTeamMembers = disabledMembers.Where(p => this.mVisualEntityRegistry.ExistsAs<IGenericVisualEntity>(p.Id)).Select(p => this.mVisualEntityRegistry.Get<IGenericVisualEntity>(p.Id)).ToArray();
			var executingTeamMembers = executingMembers.Where(p => this.mVisualEntityRegistry.ExistsAs<IGenericVisualEntity>(p.Id)).Select(p => this.mVisualEntityRegistry.Get<IGenericVisualEntity>(p.Id)).ToArray();

			// The team type is set before SetActiveTeam runs and notifies the team.
			this.ActiveTeam.TeamType = type;
			this.SetActiveTeam(group, disabledTeamMembers, executingTeamMembers);
		}

		private void SelectControllableAgent(int delta, bool autoFocusCharacterOnSelect)
		{
			// Only members that are alive, not despawned and conscious are candidates, and each
			// one must have a visual and be owned by this player.
			List<Entity> teamMembers = this.mActiveEntityGroup?.Members
				.Where(teamMember => !teamMember.IsAgentDeadOrDespawned() && !teamMember.IsAgentUnconscious())
				.ToList();

			if (teamMembers == null || teamMembers.Count == 0)
			{
				return;
			}

			List<IGenericVisualEntity> teamVisualEntities = teamMembers.Where(p => this.mVisualEntityRegistry.ExistsAs<IGenericVisualEntity>(p.Id)).Select(p => this.mVisualEntityRegistry.Get<IGenericVisualEntity>(p.Id)).ToList()
														 .Where(m => this.IsControlledByMyPlayer(m.Entity))
														 .ToList();

			if (!this.IsMyTurn())
			{
				return;
			}

			var current = teamVisualEntities
				   .Select((entity, index) => new { entity, index })
				   .SingleOrDefault(a => a.entity == this.mActiveEntity.VisualEntity);

			IGenericVisualEntity next = null;
			// If the active entity is not in the list, the first candidate is chosen.
			if (current == null)
			{
				if (teamVisualEntities.Count <= 0)
				{
					return;
				}
				next = teamVisualEntities.ElementAt(0);
			}
			else
			{
				// Wraps at both ends. For example, with 4 candidates, index 0 with delta -1
				// becomes 3, and index 3 with delta +1 becomes 4 % 4 = 0.
				int index = current.index + delta;
				if (index < 0)
				{
					index = teamVisualEntities.Count() - 1;
				}
				next = teamVisualEntities.ElementAt(index % teamVisualEntities.Count());
			}

			if (next != null)
			{
				this.SetActiveEntityWithTeamUpdate(next, autoFocusCharacterOnSelect);
				// Records whether the chosen character has zero standard actions, which makes the
				// next SetActiveTeam for the same group return early.
				this.mSelectedCharacterWithNoApLeft = next is IVisualEntity nextAsVisuaLEntity && nextAsVisuaLEntity.CharacterViewModel.StandardActions.Value == 0;
			}

		}

		#endregion

		// ---------------------------------------------------------------------------------------------------

		#region callbacks

		private void OnMousePositionChanged(PointerPosition position)
		{
			// The position is forwarded and stored before the turn check, so OnReady and the skill
			// methods see the latest pointer even outside this player's turn.
			mActiveEntity.OnMousePositionChanged(position);
			CurrentPointerPosition = position;

			if (!IsMyTurn())
			{
				return;
			}

			IActiveSkill activeSkill = this.ActiveEntity.ActiveSkill;
			bool doNotSelectOtherSkill = this.KeepSkillModusOpen();
			// A new default skill is chosen only while no skill or the default skill is active,
			// the pointer is on the grid, and no confirmable skill mode is open.
			if (activeSkill.Skill == null || activeSkill.IsDefaultSkillSelected)
			{
				if (position.IsOnGrid && !doNotSelectOtherSkill)
				{
					this.SelectDefaultSkillAsync(position.CellCoordinate, position.VisualEntity?.Entity);
				}
			}
		}

		private bool KeepSkillModusOpen()
		{
			bool selectionCouldBeConfirmed = this.mTwoWaySkillConfirmation.IsSkillModusActive();
			bool anySelectionExists = this.IsCurrentTargetSuccessfull();
			// A skill mode is kept open only when it is active and the current target has
			// successful results.
			return selectionCouldBeConfirmed && anySelectionExists;
		}

		private bool IsCurrentTargetSuccessfull()
		{
			IGenericVisualEntity currentTargetVisualEntity = this.CurrentTarget.VisualEntity;
			return this.Targets.HasSuccessfullTargetResults(currentTargetVisualEntity);
		}

		private void OnActiveSkillUpdated(object sender, System.EventArgs e)
		{
			// The true argument makes every skill update refresh the visualization.
			mSelectionVisualization.Update(true);
		}

		private void OnTargetResultsChanged(object sender, System.EventArgs e)
		{
			// Target changes can change what is reachable, so reachable ranges are recomputed each
			// time.
			mActiveEntity.UpdateReachableRanges();
		}

		#endregion

		// ---------------------------------------------------------------------------------------------------

		#region helper

		private bool IsSelectable(IGenericVisualEntity visualEntity)
		{
			Entity entity = visualEntity.Entity;
			if (!entity.TryGetComponent<ControlComponent>(out var control))
			{
				return false;
			}

			// Requires ownership by the active entity's player and that the agent is neither dead
			// nor unconscious.
			return control.PlayerId == this.mActiveEntity.PlayerId
				   && !entity.IsAgentDeadOrUnconscious();
		}

		protected void SetSelectedSkillIndex(SkillDefinition skill)
		{
			if (this.mActiveEntity != null && this.mActiveEntity.Entity != null)
			{
				var skillLoadout = this.mActiveEntity.Entity.GetComponent<SkillLoadoutComponent>().AvailableSkills;
				var skillIndex = skillLoadout.Contains(skill);
			}
		}

		protected bool IsCurrentlySelectable(Entity entity)
		{
			// Team members count as selectable only while no skill or the default skill is active,
			// so an entered skill keeps clicks on team members as target clicks.
			return (ActiveEntity.ActiveSkill.Skill == null || ActiveEntity.ActiveSkill.IsDefaultSkillSelected) &&
				(mActiveEntityGroup != null && mActiveEntityGroup.Contains(entity));
		}

		/// <summary>
		/// Gate for input: not busy, not disabled, at least one owned entity in the active group,
		/// no pending action, and the mission not ended.
		/// </summary>
		protected bool IsMyTurn() { return !mIsBusy.Value && !mIsDisabled && MyControlledEntitiesOfActiveTeam.Any() && !MissionCommands.IsActionPending && !mMissionEnded.Value; }

		protected bool IsActiveEntityControlledByMyPlayer() => ActiveEntity.IsControlledByMyPlayer;

		private Entity GetEquippableItem(int indexOffset)
		{
			Entity entity = this.ActiveEntity.Entity;
			if (entity.TryGetComponent<SlotsComponent>(out var slotsComponent) && entity.TryGetComponent(out CurrentSelectedItemComponent currentSelectedItemComponent))
			{
				var equippableItems = GetEquippableItems(slotsComponent);
				if (equippableItems.Count == 0)
				{
					return null;
				}

				int current;
				// With nothing selected, the start sits just past one end. For example, with 3
				// items, offset +1 gives 3 + 1 = 4, which wraps to 0 (the first item), and offset
				// -1 gives -1 - 1 = -2, which becomes 2 (the last item).
				if (currentSelectedItemComponent.Entity == null)
				{
					if (indexOffset > 0)
					{
						current = equippableItems.Count;
					}
					else
					{
						current = -1;
					}
				}
				else
				{
					current = equippableItems.IndexOf(currentSelectedItemComponent.Entity);
				}

				current = current + indexOffset;
				// Stepping off either end of the current selection gives null rather than
				// wrapping. For example, with 3 items, index 2 with offset +1 reaches 3, and index
				// 0 with offset -1 reaches -1.
				if (current == equippableItems.Count || current == -1)
				{
					return null;
				}

				if (current >= equippableItems.Count)
				{
					current = 0;
				}

				if (current < 0)
				{
					current = equippableItems.Count - 1;
				}

				return equippableItems[current];
			}

			return null;
		}

		protected abstract List<Entity> GetEquippableItems(SlotsComponent slotsComponent);

		protected void SelectVisualEntityById(int id, bool moveCameraToPosition)
		{
			// Only activatable members can be picked by id. An unknown id changes nothing.
			IGenericVisualEntity targetEntity = this.mActivatableTeamMembers.SingleOrDefault(e => e.Entity.Id == id);
			if (targetEntity == null)
			{
				return;
			}

			SetActiveEntityWithTeamUpdate(targetEntity, moveCameraToPosition);
		}

		protected virtual void SetActiveEntityWithTeamUpdate(IGenericVisualEntity targetEntity, bool moveCameraToPosition = true)
		{
			// Entities that are not owned members of the active group are ignored.
			if (!MyControlledEntitiesOfActiveTeam.Contains(targetEntity.Entity))
			{
				return;
			}

			SetActiveEntity(targetEntity, moveCameraToPosition);
			mActiveTeam.ActiveTeamChanged(mActiveEntityGroup, mActivatableTeamMembers, mNonActivatableTeamMembers, mActiveEntity, this);
		}

		protected bool IsActivatable(IGenericVisualEntity targetEntity)
		{
			return mActivatableTeamMembers.Contains(targetEntity);
		}

		Entity GetTeamMemberAtPosition(int currentSelectedCharacter)
		{
			var teamMembers = this.mActivatableTeamMembers.Select(m => m.Entity);
			// The position is 1-based, so 1 maps to element 0.
			return teamMembers.ElementAtOrDefault(currentSelectedCharacter - 1);
		}

		Entity GetControllableAndSelectableTeamMemberAtPosition(int currentSelectedCharacter)
		{
			ITeamEntity[] activeTeamEntities = mActiveTeam.TeamEntities.Where(m => m.IsControlledByMyPlayer.Value).ToArray();
			ITeamEntity teamEntity = activeTeamEntities.ElementAtOrDefault(currentSelectedCharacter - 1);
			if (teamEntity == null)
			{
				return null;
			}

			return IsTeamEntitySelectable(teamEntity);
		}

		Entity IsTeamEntitySelectable(ITeamEntity entity)
		{
			// Returns the entity when it is marked Selectable and null otherwise.
			if (!entity.Selectable.Value)
			{
				return null;
			}

			return entity.Entity;
		}

		protected void SetDefaultActiveTarget()
		{
			this.Targets.SetDefaultTarget();
		}

		protected void ActivateSkill(SkillDefinition skill, int skillConfiguration, IntVector2D position, Entity targetEntity, Entity executingEntity, int targetAreaId = 0)
		{
			if (skill == null)
			{
				return;
			}

			if (!IsActiveEntityControlledByMyPlayer())
			{
				return;
			}

			// Position and area skills must target a cell within the selection bounds. Other
			// skills skip that check.
			bool selectionWithinBounds = this.ActiveEntity.SelectionWithinBounds(position);
			if (this.SkillIsPositionOrAoE(skill) && !selectionWithinBounds)
			{
				return;
			}

			// The trigger context comes from the static data for this skill and configuration.
			ITriggerActivityContext contextData = mGameworldInstance.StaticData.GetSkillConfigurationActivityContext(skill.Id, skillConfiguration);

			var result = MissionCommands.ActivateSkill(skill, contextData, position, targetEntity, executingEntity, targetAreaId);
			if (result.SkillWasSuccessful)
			{
				this.mActiveEntity.SkillActivated();
			}
			else
			{
				// Failed conditions that carry a bark identifier are collected, and one of them is
				// picked at random and published as a bark on the active entity.
				var failedBarkIdentifiers = result.FailedConditionDetails.Where(d => !string.IsNullOrEmpty(d.BarkIdentifier)).Select(d => d.BarkIdentifier).ToArray();
				if (failedBarkIdentifiers.Length != 0)
				{
					using (new VisualizationUnitPublisher(this.mGameworldInstance))
					{
						this.mGameworldInstance.VisualizationPublisher.Publish(this.mGameworldInstance.VisualizationItemFactory.CreateBarkVisualizationItem(this.ActiveEntity.Entity, this.mVisualRandomGenerator.SelectRandomItem(failedBarkIdentifiers), 100));
					}
				}
			}
		}

		protected bool SkillIsPositionOrAoE(SkillDefinition skill)
		{
			return mGameworldInstance.SkillSystem.SkillIsPositionOrAoE(skill);
		}

		public void SetTargetMode(TargetMode mode)
		{
			this.Targets.SetMode(mode);
		}

		public void SetDefaultTargetMode()
		{
			// SelectedItem is the target mode the constructor starts with.
			this.Targets.SetMode(RENSAREN.Client.Selection.TargetMode.SelectedItem);
		}

		public IGenericVisualEntity TryGetFirstSuccessfullTarget(SkillDefinition skill)
		{
			return this.Targets.TryGetFirstSuccessfullTarget(skill);
		}

		public bool CanSkillModeInteractWithTargets(SkillMode skillMode)
		{
			// Reports whether the given skill mode needs targets, the same rule
			// TargetBecameUnavailable uses.
			return SkillModus.SkillModeRequiresTargets(skillMode);
		}

		public bool CanCurrentSkillModeInteractWithTargets()
		{
			return this.CanSkillModeInteractWithTargets(this.mCurrentSkillMode.Value);
		}

		#endregion
	}
}
