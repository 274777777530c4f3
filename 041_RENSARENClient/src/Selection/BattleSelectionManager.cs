/*
 * Connects battle input to the game: cell clicks fire the active skill during the local player's
 * turn, and cell clicks at other times go to the AI turn debug view. It also moves the camera
 * between entities through a client-side trigger activity, switches stances, and cycles through
 * skills. Most state and services come from ASelectionManager. The camera controller is the extra
 * piece: it is told when the selection is busy or ready. CurrentUiState must be set through
 * SetCurrentUIState before IsBlockingOnReady can return true.
 */
using System.Collections.Generic;
using System.Linq;

using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.Unity.NGUI.DataBinding;

using RENSAREN.Client.Mission;
using RENSAREN.Client.UIController.BattleUI.States;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.AIDebugging;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.JANCamera;

namespace RENSAREN.Client.Selection
{
	public class BattleSelectionManager : ASelectionManager
	{
		/// <summary>
		/// Activity id passed to RunTriggerActivityClientSide to build the camera move
		/// visualization.
		/// </summary>
		private const int MoveCameraToActivityId = 393523;
		/// <summary>
		/// Key into SlotsComponent.Slots that GetEquippableItems reads.
		/// </summary>
		private const int ItemSlotBodyBack = 2293761;

		private readonly IUnityCameraController mCameraController;

		public BattleSelectionManager(int clientPlayerId,
		                              IMissionCommands missionCommands,
		                              IGameworldInstance gameworldInstance,
		                              IHighlightingController highlightingController,
		                              ISelectionVisualization selectionVisualization,
		                              IUpdatableActiveEntity activeEntity,
		                              ISelectedTarget activeTarget,
		                              IActiveTeam activeTeam,
		                              IStaticData staticData,
		                              IPointerTracker pointerTracker,
		                              IUnityCameraController cameraController,
		                              IVisualEntityRegistry visualEntityRegistry,
		                              IPointerObserver pointerObserver,
		                              ITargets targets)
			: base(clientPlayerId,
			       missionCommands,
			       gameworldInstance,
			       highlightingController,
			       selectionVisualization,
			       activeEntity,
			       activeTarget,
			       activeTeam,
			       staticData,
			       pointerTracker,
			       visualEntityRegistry,
			       pointerObserver,
			       targets)
		{
			mCameraController = cameraController;
		}

		public IObservableValue<IUserInterfaceState> CurrentUiState { get; private set; }

		/// <summary>
		/// When it is not this client's turn, the click goes only to the AI debug view. On its own
		/// turn, a click with no active skill does nothing. Otherwise the active skill is fired at
		/// the cell, using the loadout configuration index and the executing entity it carries.
		/// </summary>
		public override void InteractWith(IntVector2D cellPosition)
		{
			if (!IsMyTurn())
			{
				AIAgentTurnDebugVisualization.OnMouseClick(cellPosition);
				return;
			}
			var activeSkill = ActiveEntity.ActiveSkill;
			if (activeSkill.Skill != null)
			{
				ActivateSkill(activeSkill.Skill, activeSkill.SkillConfigurationIndex, cellPosition, null, activeSkill.ExecutingEntity);
			}
		}

		/// <summary>
		/// A graph-node interaction has no effect during battle.
		/// </summary>
		public override void InteractWith(IGraphNode graphNode)
		{
		}

		/// <summary>
		/// An entity without a position, such as a carried item, is swapped for the entity whose
		/// CarriedEntityComponent holds it, so the camera aims at a place on the map. If either
		/// side has no position and no carrier, the camera does not move.
		/// </summary>
		public override void MoveCameraToEntity(Entity sourceEntity, Entity targetEntity, CameraMovementType cameraMovementType)
		{
			if (sourceEntity == null || targetEntity == null)
			{
				return;
			}

			if (!sourceEntity.HasComponent<IPositionComponent>())
			{
				var sourceOwnershipEntry = mGameworldInstance.MetaSystemsContext.EntitySystem
				                                             .GetEntitiesAndComponent<CarriedEntityComponent>()
				                                             .FirstOrDefault(c => c.Value.Entity == sourceEntity);
				if (sourceOwnershipEntry.Key != null && sourceOwnershipEntry.Value != null)
				{
					sourceEntity = sourceOwnershipEntry.Key;
				}
				else
				{
					sourceEntity = null;
				}
			}

			if (!targetEntity.HasComponent<IPositionComponent>())
			{
				var targetOwnershipEntry = mGameworldInstance.MetaSystemsContext.EntitySystem
				                                             .GetEntitiesAndComponent<CarriedEntityComponent>()
				                                             .FirstOrDefault(c => c.Value.Entity == targetEntity);
				if (targetOwnershipEntry.Key != null && targetOwnershipEntry.Value != null)
				{
					targetEntity = targetOwnershipEntry.Key;
				}
				else
				{
					targetEntity = null;
				}
			}

			if (sourceEntity == null || targetEntity == null)
			{
				return;
			}

			var context = new TriggerActivityContext(new Dictionary<string, float>(), new Dictionary<string, string>());
			// The movement type is passed to the activity as a number under ContextEntries.Value.
			context.AddNumber(ContextEntries.Value, (int)cameraMovementType);
			var visualizationItem = mActivitySystem.RunTriggerActivityClientSide(MoveCameraToActivityId, context, sourceEntity,
			                                                                     sourceEntity, new[] { targetEntity });
			if (visualizationItem != null)
			{
				// The camera controller is stopped before the scripted move is queued.
				mCameraController.Stop();
				VisualizationManager.EnqueueVisualizationItem(visualizationItem);
				if (CurrentPointerPosition != null)
				{
					// Queued after the camera item, so the pointer observer is refreshed once the
					// move has played. The lambda reads CurrentPointerPosition when it runs, not
					// when it is queued.
					VisualizationManager.EnqueueVisualizationItem(new ActionAsVisualizationItem(() => mPointerObserver.Update(CurrentPointerPosition.ScreenPosition)));
				}
			}
		}

		public override void EnableBorderScrolling(bool enable)
		{
			if (mCameraController != null)
			{
				mCameraController.IsBorderScrollingEnabled = enable;
			}
		}

		/// <summary>
		/// Only an active entity with a MovementComponent can change stance. The activity is looked
		/// up by id and sent through MissionCommands at the entity's own grid position, inside a
		/// VisualizationUnitPublisher scope that is disposed when the block ends.
		/// </summary>
		public override void SetStance(int activityId)
		{
			var source = ActiveEntity.Entity;
			if (source == null)
			{
				return;
			}

			if (source.TryGetComponent(out MovementComponent _))
			{
				using (new VisualizationUnitPublisher(mGameworldInstance))
				{
					var activity = StaticData.Globals.Activities.GetById((ulong)activityId);
					MissionCommands.ActivateSkill(activity, source.GetAgentGridPosition(), source, null);
				}
			}
		}

		/// <summary>
		/// Returns only the items in the ItemSlotBodyBack slot that carry a
		/// SelectedItemSkillComponent, as a new list.
		/// </summary>
		protected override List<Entity> GetEquippableItems(SlotsComponent slotsComponent)
		{
			var list = new List<Entity>();
			list.AddRange(slotsComponent.Slots[ItemSlotBodyBack].Items.Where(i => i.HasComponent<SelectedItemSkillComponent>()));
			return list;
		}

		/// <summary>
		/// Moves forward from the current skill and wraps around, skipping skills whose dry run
		/// fails for the visible entities. The search stops on a position/AoE skill, on returning
		/// to the current skill, or after one full lap. Example with 3 skills and current index 1:
		/// 2 fails, 0 fails, then next is 1 and equals index, so skill 1 is chosen again. If the
		/// active skill is not in the loadout, index is -1 and the search starts at 0. If every
		/// skill fails, skill 0 is chosen after the lap.
		/// </summary>
		public override void SelectNextSkill()
		{
			var loadout = ActiveEntity.GetCurrentSkillLoadout();
			if (loadout == null || loadout.AvailableSkills.Count == 0)
			{
				return;
			}
			var skillDefinitions = loadout.AvailableSkills;
			var index = skillDefinitions.IndexOf(ActiveEntity.ActiveSkill.Skill);
			var next = (index + 1) % skillDefinitions.Count;
			var runStart = next;
			while (!ActiveEntity.DryRunSkillSuccessfulForAllVisibleEntities(skillDefinitions[next].Id, 0))
			{
				if (next == index || SkillIsPositionOrAoE(skillDefinitions[next]))
				{
					break;
				}
				next = (next + 1) % skillDefinitions.Count;
				if (next == runStart)
				{
					break;
				}
			}
			SelectSkill(skillDefinitions[next].Id);
			// Once the new skill is selected, the target is reset to the default for it.
			SetDefaultActiveTarget();
		}

		public void SetCurrentUIState(IObservableValue<IUserInterfaceState> stateMachineCurrentState)
		{
			CurrentUiState = stateMachineCurrentState;
		}

		/// <summary>
		/// True only while the bound state machine is waiting for all players. It is false when no
		/// state has been bound or the state value is null.
		/// </summary>
		protected override bool IsBlockingOnReady()
		{
			return CurrentUiState?.Value != null && CurrentUiState.Value is BattleUIStateWaitForAllPlayer;
		}

		public override void OnBusy(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Activity activity = null)
		{
			base.OnBusy(activity);
			// Busy is set on the camera controller after the base class has handled the busy
			// state. OnReady does the reverse.
			mCameraController.IsBusy = true;
		}

		public override void OnReady()
		{
			base.OnReady();
			mCameraController.IsBusy = false;
		}
	}
}
