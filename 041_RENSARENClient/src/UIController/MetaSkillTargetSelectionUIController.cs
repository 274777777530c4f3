/*
 * Lets the player pick a squad member as the target of an inventory-owner skill. One entry
 * controller per character view model is created through a hierarchical binding and keyed by
 * entity in mSquadEntries. Keyboard and pad navigation uses mSelectedTargetIndex as a position in
 * that dictionary's enumeration order. When the active skill becomes an inventory-owner activity,
 * the panel is shown and a target-selection input map is pushed. Clearing the skill or calling
 * CancelSkill pops the map and hides the panel. Setup must run before the selection event handlers
 * are live, and Dispose removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using static RENSAREN.Client.UserInterface.WorldMapUIView;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.Client.UIController.StateMachine;

namespace RENSAREN.Client.UIController
{
	public class MetaSkillTargetSelectionUIController :
		AnUIController
		{
			/// <summary>
			/// Used as the panel GameObject's name.
			/// </summary>
			public static readonly string NAME = "TargetSelection";
			
			private readonly IObservableCollection<ICharacterViewModel> mAllCharacters;
			
			private readonly IInventoryUiManager mInventoryManager;
			
			private readonly IInputManager mInputManager;
			
			private readonly IGameworldInstance mGameworldInstance;
			
			private readonly ISelection mSelection;
			
			private readonly MetaSkillTargetSelectionPanelView mSquadPanel;
			
			private readonly IDisposable mGlyphBinding;
			
			private readonly SceneBlockerView mSceneBlockerView;
			
			/// <summary>
			/// Keyed by the entity of each character's visual entity. Index-based navigation relies
			/// on Keys and Values enumerating in the same order, which Dictionary guarantees.
			/// </summary>
			private readonly Dictionary<Entity, MetaSkillTargetSelectionEntryUIController> mSquadEntries =
				new Dictionary<Entity, MetaSkillTargetSelectionEntryUIController>();

			private Entity mSelectedEntity;
			
			/// <summary>
			/// Position in the enumeration of mSquadEntries; it is reset to 0 whenever the panel is
			/// shown.
			/// </summary>
			private int mSelectedTargetIndex;
			
			/// <summary>
			/// Non-null exactly while the target-selection input map is pushed.
			/// OnActiveSkillChanged treats it as the "panel is open" flag.
			/// </summary>
			private InputMapObject mInputMapObject;

			public MetaSkillTargetSelectionUIController(
				MetaSkillTargetSelectionPanelView squadPanel,
				IObservableCollection<ICharacterViewModel> allCharacters,
				ISelection selection,
				IInventoryUiManager inventoryManager,
				IInputManager inputManager,
				IGameworldInstance gameworldInstance)
				: base(squadPanel.gameObject)
			{
				mInventoryManager = inventoryManager;
				mInputManager = inputManager;
				mGameworldInstance = gameworldInstance;
				mSquadPanel = squadPanel;
				mSelection = selection;
				mAllCharacters = allCharacters;

				mSquadPanel.gameObject.name = NAME;
				// The template entry stays hidden; visible entries are clones of it made in
				// CreateSquadEntry.
				mSquadPanel.MetaSkillTargetPanelEntries.Entry.gameObject.SetActive(false);

				// Next and previous glyphs are placed at the top-right and top-left corners; the
				// binding is released in Dispose.
				mGlyphBinding = inputManager.Glyphs.Bind(
					UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.RestingTargetSelection_NextTarget,
						mSquadPanel.Anchor_TopRight),
					UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.RestingTargetSelection_PreviousTarget,
						mSquadPanel.Anchor_TopLeft));

				IUnityUIManager uiManager = mInventoryManager.UiManager;
				// The blocker is created hidden on the High layer, and Show toggles it together
				// with the panel.
				mSceneBlockerView = uiManager.CreateSceneBlocker(PrivivioUILayerId.High);
				mSceneBlockerView.gameObject.SetActive(false);
			}

			public void CancelSkill()
			{
				mInputManager.PopMap(mInputMapObject);
				// The field is cleared before SelectSkill, so if the resulting skill change
				// reaches OnActiveSkillChanged, that handler finds no map to pop and does not hide
				// the panel a second time.
				mInputMapObject = null;

				Show(false);

				mSelection.SelectSkill(null, null);
				// The hovered item is reapplied only when one of the three inventory-related maps
				// is active.
				if (mInputManager.IsInputMapActive(InventoryInputMaps.Resting) ||
					mInputManager.IsInputMapActive(InventoryInputMaps.Inventory) ||
					mInputManager.IsInputMapActive(InventoryInputMaps.InventoryTrade))
				{
					mInventoryManager.SetHoveredItem(mInventoryManager.HoveredItem.Controller);
				}
			}

			public void ExecuteSkill()
			{
				// Requires at least one entry; ElementAt throws ArgumentOutOfRangeException when
				// mSelectedTargetIndex lies outside the entries.
				MetaSkillTargetSelectionEntryUIController selected =
					mSquadEntries.Values.ElementAt(mSelectedTargetIndex);
				if (selected != null)
				{
					// Choosing the target is done by invoking the entry's pointer-click handler
					// with a fresh PointerEventData, the same path a mouse click takes.
					selected.View.UIEventHandlers.OnPointerClickEvent.Invoke(
						new PointerEventData(EventSystem.current));
				}

				var hoveredItem = mInventoryManager.HoveredItem.Controller.ViewModel;

				mInventoryManager.SetHoveredItem(mInventoryManager.HoveredItem.Controller);
			}

			public override void Show(bool active)
			{
				base.Show(active);

				mSceneBlockerView.gameObject.SetActive(active);
				if (active)
				{
					// Clears the UI selection so SelectFirstValidTarget can set it fresh.
					UnityEventSystem.Instance.SetSelectedUIElement(null);

					IPrivivioUILayer layer = 
						mInventoryManager.UiManager.GetLayer(PrivivioUILayerId.High);
					// The blocker is brought to the front first, then the panel is moved onto the
					// same layer and brought in front of it, so the panel ends up above the
					// blocker.
					layer.MoveToFront(mSceneBlockerView.gameObject);
					layer.TransferObject(GameObject);
					layer.MoveToFront(GameObject);

					mSelectedTargetIndex = 0;
					SelectFirstValidTarget();
				}
			}

			/// <summary>
			/// Picks the first entry whose toggle is interactable and finds its index by reference.
			/// Example: entries A (not interactable), B and C give index 1 and select B. If no
			/// entry is interactable, NextTarget moves from 0 to 1, or wraps to 0 with a single
			/// entry. This path selects the UI element but does not set mSelectedEntity.
			/// </summary>
			private void SelectFirstValidTarget()
			{
				MetaSkillTargetSelectionEntryUIController firstInteractableEntry =
					mSquadEntries.Values.FirstOrDefault(
						v => v.View.Toggle.interactable);
				if (firstInteractableEntry != null)
				{
					mSelectedTargetIndex =
						mSquadEntries.Values.IndexOf(v => v == firstInteractableEntry);
					UnityEventSystem.Instance.SetSelectedUIElement(
						firstInteractableEntry.GameObject);
				}
				else
				{
					NextTarget();
				}
			}
			
			public void PreviousTarget()
			{
				mSelectedTargetIndex--;
				// Wraps around: with 3 entries, stepping back from 0 gives 2. With no entries the
				// index becomes -1, and ElementAt then throws.
				if (mSelectedTargetIndex < 0)
				{
					mSelectedTargetIndex = mSquadEntries.Values.Count - 1;
				}

				MetaSkillTargetSelectionEntryUIController selected =
					mSquadEntries.Values.ElementAt(mSelectedTargetIndex);
				if (selected != null)
				{
					UnityEventSystem.Instance.SetSelectedUIElement(selected.GameObject);

					// The key at the same index belongs to the same pair as the selected value,
					// because Keys and Values enumerate in one order.
					mSelectedEntity = mSquadEntries.Keys.ElementAt(mSelectedTargetIndex);
					HighlightSelectedEntity();
				}
			}

			public void NextTarget()
			{
				mSelectedTargetIndex++;
				// Wraps around: with 3 entries, stepping forward from 2 gives 0.
				if (mSelectedTargetIndex >= mSquadEntries.Count)
				{
					mSelectedTargetIndex = 0;
				}

				MetaSkillTargetSelectionEntryUIController selected =
					mSquadEntries.Values.ElementAt(mSelectedTargetIndex);
				if (selected != null)
				{
					UnityEventSystem.Instance.SetSelectedUIElement(selected.GameObject);

					mSelectedEntity = mSquadEntries.Keys.ElementAt(mSelectedTargetIndex);
					HighlightSelectedEntity();
				}
			}

			public override void Setup()
			{
				base.Setup();

				Setup(mAllCharacters);
			}

			public override void SetInteractable(bool interactable)
			{
				base.SetInteractable(interactable);

				// Passes the interactable state to every entry's controller.
				foreach (var squadEntry in mSquadEntries)
				{
					squadEntry.Value.SetInteractable(interactable);
				}
			}

			public override void Dispose()
			{
				// Removes the three handlers that Setup added, releases the glyph binding and
				// destroys the blocker created in the constructor.
				mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
				mSelection.ActiveTeam.OnActiveTeamChanged -= OnActiveTeamChanged;
				mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged -= OnActiveSkillChanged;

				mSquadEntries.Clear();

				mGlyphBinding.Dispose();

				UnityEngine.Object.Destroy(mSceneBlockerView.gameObject);

				base.Dispose();
			}

			private void Setup(IObservableCollection<ICharacterViewModel> allCharacters)
			{
				// CreateSquadEntry builds an entry for each character in the collection, and
				// DisposeSquadEntry is the callback given for removal.
				BindingRepository.BindHierarchical(
					allCharacters, CreateSquadEntry, DisposeSquadEntry);
				BindingRepository.Initialize();

				mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
				mSelection.ActiveTeam.OnActiveTeamChanged += OnActiveTeamChanged;

				mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged += OnActiveSkillChanged;
			}

			/// <summary>
			/// Three cases. A cleared skill while the map is pushed closes the panel. An
			/// inventory-owner skill with no map pushed opens it. Any other skill, or the panel
			/// already open, changes nothing, so the map is never pushed twice.
			/// </summary>
			private void OnActiveSkillChanged(object sender, EventArgs e)
			{
				SkillDefinition activeSkill = mSelection.ActiveEntity.ActiveSkill.Skill;
				if (activeSkill == null)
				{
					if (mInputMapObject != null)
					{
						mInputManager.PopMap(mInputMapObject);
						mInputMapObject = null;

						Show(false);

						// Unlike CancelSkill, only the Resting map is checked here before the
						// hovered item is reapplied.
						if (mInputManager.IsInputMapActive(InventoryInputMaps.Resting))
						{
							mInventoryManager.SetHoveredItem(mInventoryManager.HoveredItem.Controller);
						}					
					}
				}
				else if(activeSkill.Activity.IsInventoryOwnerActivity()
				        && mInputMapObject == null)
				{
					Show(true);

					mInputMapObject = 
						mInputManager.PushMap(WorldMapInputMaps.RestingTargetSelection);
				}
			}

			private void OnActiveTeamChanged(object sender, EventArgs e)
			{
				IActiveTeam activeTeam = mSelection.ActiveTeam;

				foreach (MetaSkillTargetSelectionEntryUIController eachEntry in mSquadEntries.Values)
				{
					// Entries may be toggled directly only when the active team is a battle team.
					eachEntry.AllowDirectToggle = activeTeam.TeamType == ActiveTeamType.Battle;
				}
			}

			private void OnActiveEntityChanged(object sender, EventArgs e)
			{
				IActiveEntity activeEntity = mSelection.ActiveEntity;
				// Returns early when there is no visual entity. World map agents are skipped, so
				// only squad characters get highlighted.
				if (activeEntity.VisualEntity == null || activeEntity.VisualEntity.Entity == null)
				{
					return;
				}

				if (activeEntity.Entity.IsWorldMapAgent())
				{
					return;
				}

				mSelectedEntity = activeEntity.VisualEntity.Entity;
				HighlightSelectedEntity();
			}

			/// <summary>
			/// Returns false when there is no active entity; otherwise reports whether the entity
			/// has a WorldMapAgentComponent.
			/// </summary>
			private bool IsWorldMapAgent()
			{
				if (mSelection.ActiveEntity.Entity == null)
				{
					return false;
				}

				return mSelection.ActiveEntity.Entity.HasComponent<WorldMapAgentComponent>();
			}

			private void HighlightSelectedEntity()
			{
				if (mSelectedEntity == null)
				{
					return;
				}

				MetaSkillTargetSelectionEntryUIController uiEntry;
				// An entity without an entry is ignored, so highlighting a non-squad entity has no
				// effect.
				if (mSquadEntries.TryGetValue(mSelectedEntity, out uiEntry))
				{
					uiEntry.View.Toggle.isOn = true;
				}
			}

			private void DisposeSquadEntry(
				ICharacterViewModel viewModel,
				MetaSkillTargetSelectionEntryUIController squadEntryController)
			{
				// Reverse lookup by a linear scan. When nothing matches, FirstOrDefault yields the
				// default pair with a null key, hence the check; the controller is disposed in
				// either case.
				Entity entryKey = mSquadEntries.FirstOrDefault(p => p.Value == squadEntryController).Key;
				if (entryKey != null)
				{
					mSquadEntries.Remove(entryKey);
				}
				squadEntryController.Dispose();
			}

			private MetaSkillTargetSelectionEntryUIController
				CreateSquadEntry(ICharacterViewModel viewModel, BindingRepository bindingRepository)
			{
				MetaSkillTargetSelectionEntryUIController squadEntryController
					= new MetaSkillTargetSelectionEntryUIController(
						mSquadPanel.MetaSkillTargetPanelEntries.Entry.CloneAndActivate(),
						viewModel, 
						mSelection,
						mInventoryManager,
						mGameworldInstance);

				squadEntryController.Setup();
				// Starts with the same battle-team rule that OnActiveTeamChanged applies later.
				squadEntryController.AllowDirectToggle =
					mSelection.ActiveTeam.TeamType == ActiveTeamType.Battle;

				// Add throws ArgumentException if two view models share one entity.
				mSquadEntries.Add(viewModel.VisualEntity.Entity, squadEntryController);

				// Re-applies the highlight so that an entry created after its entity was selected
				// still shows as toggled on.
				HighlightSelectedEntity();

				return squadEntryController;
			}
		}
}
