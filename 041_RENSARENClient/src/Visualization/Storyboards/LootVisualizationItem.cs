/*
 * Shows the inventory screen for a looter and a loot target when the local player controls the
 * looter, and tears it down again when it is closed. Execute calls Open, which looks up both
 * visual entities and builds one shared layout holding the looter's CharacterInventoryUI and a UI
 * for the target. Open also blocks end turn in single player, pushes an inventory input map, hides
 * the simulated cursor, stops border scrolling, publishes InventoryOpenedEvent and starts loot
 * dialogues. CloseInventory is registered with the inventory UI manager as its close action, and
 * in multiplayer it is also bound to the looter's action points. It undoes all of this once,
 * disposes both UIs and activates the loot activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UIController.MenuUI;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.ViewModels;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Utilities;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Paperdolls;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.Visualization.Storyboards {
    using VisualizationManager = RENSAREN.Client.Visualization.Campaign.VisualizationManager;
    public class LootVisualizationItem : AVisualizationItem {
        private readonly IBattleAudioManager mAudioManager;
        private BindingRepository mBindingRepository;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IInventoryUiManager mInventoryUiManager;
        private readonly bool mIsBattleMap;
        private readonly RENSAREN.Client.ViewModels.IMissionViewModel mSceneMissionViewModel;
        private readonly IVisualEntityRegistry mRegistry;
        private readonly Entity mLooter;
        private readonly Entity mLootTarget;
        private readonly IPaperdollManager mPaperdollManager;
        private readonly ISelection mSelection;
        private readonly IUnityCameraController mCameraController;
        private readonly VisualizationManager mVisualizationManager;
        /// <summary>
        /// Set on the first CloseInventory call and never cleared, so teardown runs at most once
        /// for each item.
        /// </summary>
        private bool mClosing;
        /// <summary>
        /// The same target-side controller is held here as IDisposable and in the next field as
        /// ICanSelectFirstUiElement, so both its kinds (character or generic) can be disposed and
        /// focused the same way.
        /// </summary>
        private IDisposable mInventoryControllerLooted;
        private ICanSelectFirstUiElement mInventoryControllerLootedSelectable;
        /// <summary>
        /// Holds the layer the squad panel came from, so CloseInventory can move it back; it is
        /// only set when the panel object was found.
        /// </summary>
        private IPrivivioUILayer mOldSquadPanelLayer;
        private GameObject mSquadPanelObject;
        private CharacterInventoryUI mCharacterInventoryControllerLooter;
        private GameObject mLayout;
        private SceneBlockerView mSceneBlocker;
        private IInventoryVisualEntity mLootedVisualEntity;
        private IInventoryVisualEntity mVisualEntity;
        private IInputManager mInputManager;
        /// <summary>
        /// Handle returned by PushMap in Open and passed to PopMap in DisposeInventories.
        /// </summary>
        private InputMapObject mInputHandle;
        public LootVisualizationItem(Entity looter, Entity lootTarget, IGameworldInstance gameworldInstance, ISelection selection, IUnityCameraController cameraController, IVisualEntityRegistry registry, VisualizationManager visualizationManager,
                                     IBattleAudioManager audioManager, IInventoryUiManager uiManager, IPaperdollManager paperdollManager, RENSAREN.Client.ViewModels.IMissionViewModel sceneMissionViewModel) {
            mLooter = looter;
            mLootTarget = lootTarget;
            // Decided once, from the view model's type; DisposeInventories uses it to choose
            // between the battle and the world map input map.
            mIsBattleMap = (sceneMissionViewModel is RENSAREN.Client.UserInterface.ViewModels.CombatUI.BattleViewModel);
            mRegistry = registry;
            mGameworldInstance = gameworldInstance;
            mSelection = selection;
            mCameraController = cameraController;
            mVisualizationManager = visualizationManager;
            mAudioManager = audioManager;
            mInventoryUiManager = uiManager;
            mPaperdollManager = paperdollManager;
            mSceneMissionViewModel = sceneMissionViewModel;
        }

        public override void Execute() {
            // Other players' loot actions produce no UI on this client.
            if (mSelection.IsControlledByMyPlayer(mLooter)) {
                Open(mLootTarget);
            }
        }

        private void Open(Entity target) {
            // TryGet writes straight into the fields. After a failed lookup they may still be set,
            // but mLayout stays null, which the final rebuild check relies on.
            if (mRegistry.TryGet(mLooter.Id, out mVisualEntity) && mRegistry.TryGet(target.Id, out mLootedVisualEntity)) {
                var visualEntityAsVisualEntity = mVisualEntity as IVisualEntity;
                // Only single player blocks continue and end turn; CloseInventory lifts the block
                // under the same condition, so the two stay paired.
                if (!mSceneMissionViewModel.CampaignViewModel.OptionsMenu.IsMultiplayerGame)
                    mVisualizationManager.BlockContinueEndTurn(true);
                mInputManager = mVisualizationManager.InputManager;
                var inventoryUiManager = mVisualizationManager.InventoryUiManager;
                var uiManager = inventoryUiManager.UiManager;
                var high = uiManager.GetLayer(PrivivioUILayerId.High);

                mSceneBlocker = uiManager.CreateSceneBlocker(PrivivioUILayerId.High);
                mInputManager.ActiveInputMapChanged += OnActiveInputMapChanged;
                // One layout object is the parent for both inventory UIs, and DisposeInventories
                // destroys it as a whole.
                mLayout = new InventoryLayoutView().gameObject;
                mCharacterInventoryControllerLooter = new CharacterInventoryUI("LooterInventory", high, mVisualEntity, mLayout, mSelection, mGameworldInstance, mPaperdollManager, inventoryUiManager, mInputManager, mAudioManager, false, false);

                // A player agent with health and consciousness states gets a full character
                // inventory, while any other target, such as a container or a non-player body,
                // gets the generic inventory controller.
                if (mLootedVisualEntity.Entity.IsPlayerAgent() && mLootedVisualEntity.Entity.HasHealthAndConsciousnessStates()) {
                    var looted = new CharacterInventoryUI("LootedInventory", high, mLootedVisualEntity, mLayout, mSelection, mGameworldInstance, mPaperdollManager, inventoryUiManager, mInputManager, mAudioManager, false, true);
                    mInventoryControllerLooted = looted;
                    mInventoryControllerLootedSelectable = looted;
                }
                else {
                    var genericInventoryUiController = new GenericInventoryUIController(mLayout, inventoryUiManager, high, mLootedVisualEntity, mGameworldInstance, mRegistry, mInputManager);
                    genericInventoryUiController.Open();
                    genericInventoryUiController.SetGameObjectName("GenericInventory");
                    mInventoryControllerLooted = genericInventoryUiController;
                    mInventoryControllerLootedSelectable = genericInventoryUiController;
                }
                // The squad panel is pulled onto the high layer only on pacified maps and off
                // console platforms; everywhere else mSquadPanelObject stays null and
                // CloseInventory skips the move back.
                if (mInventoryUiManager.MapIsPacified() && !Application.isConsolePlatform) {
                    mSquadPanelObject = uiManager.GetGameObject(SquadPanelUIController.NAME);
                    if (mSquadPanelObject != null) {
                        mOldSquadPanelLayer = uiManager.GetLayerOfObject(mSquadPanelObject);
                        high.TransferObject(mSquadPanelObject);
                    }
                }
                mBindingRepository = new BindingRepository();
                // In multiplayer only, the looter's standard action count is bound so the screen
                // closes when it reaches zero. The cast to IVisualEntity must succeed for this to
                // happen.
                if (visualEntityAsVisualEntity != null && mSceneMissionViewModel.CampaignViewModel.OptionsMenu.IsMultiplayerGame)
                    mBindingRepository.Bind(visualEntityAsVisualEntity.CharacterViewModel.StandardActions, CloseInventoryOnZeroActionPoints);
                mBindingRepository.Initialize();
                // Routes the inventory UI's own close request into CloseInventory, which releases
                // everything Open acquired.
                inventoryUiManager.SetInventoryCloseAction(CloseInventory);
                mInputManager.SetSimulatedCursorVisible(false);
                mCameraController.IsBorderScrollingEnabled = false;
                // Initial focus goes to the target's side while looting and to the looter's side
                // otherwise; OnActiveInputMapChanged applies the same rule again later.
                if (inventoryUiManager.IsLooting())
                    mInventoryControllerLootedSelectable.SelectFirstSelectableUIElement();
                else
                    mCharacterInventoryControllerLooter.SelectFirstSelectableUIElement();

                mCharacterInventoryControllerLooter.HideCharacterInfo();

                if (inventoryUiManager.IsTrading()) {
                    var castedNonMercenaryInventoryController = mInventoryControllerLooted as CharacterInventoryUI;
                    castedNonMercenaryInventoryController?.HideCharacterInfo();
                }
                // When there is a second participant the trade map is pushed instead of the plain
                // inventory map; either way the handle is kept for PopMap.
                if (inventoryUiManager.HasSecondParticipant()) {
                    mInputHandle = mInputManager.PushMap(InventoryInputMaps.InventoryTrade);
                }
                else {
                    mInputHandle = mInputManager.PushMap(InventoryInputMaps.Inventory);
                }
                using (var eventPublisher = new EventPublisher(mGameworldInstance.MetaSystemsContext.EventSystem))
                    eventPublisher.PublishEvent(new InventoryOpenedEvent());
                
                // Runs after the UI is up and the open event has been published.
                FireLootDialogues(target);
            }
            else {
                // The message carries whether the looter and target references are non-null, not
                // which registry lookup failed.
                RENSAREN.Core.Compatibility.Logging.Logger.Debug.Error(string.Format("{0}.{1}): Unable to retrieve one of more VisualEntities: Source {2} Target {3}", "VisualizationManager", "LootVisualizationItem", mLooter != null, target != null));
            }
            // Skipped when the lookup failed, because the layout is only created when both
            // entities were found.
            if (mLayout != null)
                LayoutRebuilder.ForceRebuildLayoutImmediate(mLayout.gameObject.GetComponent<RectTransform>());
        }


        /// <summary>
        /// Binding callback for the looter's standard action count. Only exactly 0 closes; for
        /// example 2 → 1 does nothing, while 1 → 0 calls CloseInventory, which guards against a
        /// repeat.
        /// </summary>
        private void CloseInventoryOnZeroActionPoints(int value) {
            if (value == 0) {
                CloseInventory();
            }
        }

        /// <summary>
        /// Runs only for a non-player-agent target, a looter whose visual is a CharacterView, and a
        /// target that has a SlotsComponent. Any other case returns without starting a dialogue.
        /// </summary>
        private void FireLootDialogues(Entity target) {
            if (target.IsPlayerAgent())
                return;

            if (!(mVisualEntity is CharacterView))
                return;

            SlotsComponent slotsComp;
            if (!target.TryGetComponent(out slotsComp))
                return;

            // Gathers the LootDialogueComponent of every item in every slot, skipping items that
            // have none.
            var lootDialogues = slotsComp.Slots
                .SelectMany(s => s.Value.Items)
                .SelectIf(i => i.GetComponent<LootDialogueComponent>(), i => i.HasComponent<LootDialogueComponent>());

            // Removes duplicate dialogue ids and keeps the first component for each. For example,
            // items with ids 5, 5 and 7 give two conversations, one for 5 and one for 7.
            var distinctLootDialogues = new List<LootDialogueComponent>();
            foreach (var lootDialogueComponent in lootDialogues) {
                if (!distinctLootDialogues.Exists(c => c.DialogueId == lootDialogueComponent.DialogueId)) {
                    distinctLootDialogues.Add(lootDialogueComponent);
                }
            }

            var dialogueSystem = mGameworldInstance.MetaSystemsContext.DialogueSystem;
            foreach (var lootDialogueComponent in distinctLootDialogues) {
                // Each conversation is created for the looter at the looter's grid position, not
                // the target's.
                IDialogue dialogue = dialogueSystem.CreateConversation(mGameworldInstance, mLooter, mLooter.GetAgentGridPosition(), null, lootDialogueComponent.DialogueId, false, null);

                dialogueSystem.StartConversation(dialogue);
            }
        }

        /// <summary>
        /// Reapplies the initial focus whenever the active map changes while the trade map is
        /// active, using the same looting rule as Open.
        /// </summary>
        private void OnActiveInputMapChanged(InputMapObject activeMap) {
            if (mInputManager.IsInputMapActive(InventoryInputMaps.InventoryTrade)) {
                if (mInventoryUiManager.IsLooting()) {
                    mInventoryControllerLootedSelectable.SelectFirstSelectableUIElement();
                }
                else {
                    mCharacterInventoryControllerLooter.SelectFirstSelectableUIElement();
                }
            }
        }

        /// <summary>
        /// Closes the screen only on the first call; any later call only logs an error.
        /// </summary>
        private void CloseInventory() {
            if (!mClosing) {
                mClosing = true;
                // Runs first. It disposes the UIs, pops the inventory input map and switches the
                // input map while this handler is still subscribed; the handler is removed a few
                // lines below.
                DisposeInventories();
                if (!mSceneMissionViewModel.CampaignViewModel.OptionsMenu.IsMultiplayerGame)
                    mVisualizationManager.BlockContinueEndTurn(false);
                mInputManager.SetSimulatedCursorVisible(true);
                mCameraController.IsBorderScrollingEnabled = true;
                mInputManager.ActiveInputMapChanged -= OnActiveInputMapChanged;
                // mOldSquadPanelLayer is only set when mSquadPanelObject was found, so checking
                // the object is enough.
                if (mSquadPanelObject != null) {
                    mOldSquadPanelLayer.TransferObject(mSquadPanelObject);
                }
                using (var eventPublisher = new EventPublisher(mGameworldInstance.MetaSystemsContext.EventSystem))
                    eventPublisher.PublishEvent(new InventoryClosedEvent());
            }
            else {
                Debug.LogError("Close Inventory called twice");
            }
        }

        /// <summary>
        /// Disposes both inventory UIs and the action point binding, and destroys the scene blocker
        /// and layout, nulling them so a repeat check sees them gone.
        /// </summary>
        private void DisposeInventories() {
            mCharacterInventoryControllerLooter.Dispose();
            mInventoryControllerLooted.Dispose();
            mBindingRepository.Dispose();
            if (mSceneBlocker != null) {
                UnityEngine.Object.Destroy(mSceneBlocker.gameObject);
                mSceneBlocker = null;
            }
            if (mLayout != null) {
                UnityEngine.Object.Destroy(mLayout);
                mLayout = null;
            }
            
            // The activity is fetched from the static globals by a fixed id and activated with the
            // looter as source and actor and the loot target as target.
            var lootActivity = mGameworldInstance.StaticData.Globals.Activities[99961];
            mSelection.MissionCommands.ActivateSkill(lootActivity, mLooter, IntVector2D.InvalidVector, mLootTarget, mLooter, 0, new NullTriggerActivityContext());
            // The skill loadout update runs inside a VisualizationUnitPublisher scope, so its
            // visualization is published as one unit.
            using (new VisualizationUnitPublisher(mGameworldInstance))
                mGameworldInstance.SkillSystem.UpdateSkillLoadout(mVisualEntity.Entity);
             mInventoryUiManager.Reset();
            mInputManager.PopMap(mInputHandle);
            // Leaves the input on the battle interaction map or the world map, depending on the
            // map type recorded in the constructor.
            mInputManager.ChangeMap(mIsBattleMap ? BattleInputMaps.BattleModeInteraction : WorldMapInputMaps.WorldMap);
        }
    }
}
