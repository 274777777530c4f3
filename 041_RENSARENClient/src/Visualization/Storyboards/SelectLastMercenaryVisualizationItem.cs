/*
 * Shows a character selection screen built from the templates of all player agents, when the local
 * player controls the given entity. The item holds its finish callback until ConfirmSelection
 * runs. ShowCharacterSelection blocks end turn, hides the simulated cursor, places a background
 * panel and the selection view on the high UI layer and pushes the options menu input map.
 * ConfirmSelection, passed to the UI controller as its confirm action, pops that map, destroys
 * both views, disposes the controller, restores the cursor and turn state and then fires the
 * callback. The item reports that it may time out.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UIController.MenuUI;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using VisualizationManager = RENSAREN.Client.Visualization.Campaign.VisualizationManager;
    public class SelectLastMercenaryVisualizationItem : AVisualizationItem
    {
        private readonly Entity mEntity;
        private readonly VisualizationManager mVisualizationManager;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly ISelection mSelection;

        /// <summary>
        /// Set by ShowCharacterSelection and cleared by ConfirmSelection after it is disposed.
        /// </summary>
        private SelectLastCharacterSelectionUIController mSelectLastCharacterSelectionUIController;
        private MainMenuBackgroundPanelView mBackgroundView;
        private SelectLastCharacterSelectionViewModel mSelectLastCharacterSelectionViewModel;
        /// <summary>
        /// Captured only for a locally controlled entity. If the entity is not local, Execute
        /// requests no callback and shows no UI.
        /// </summary>
        private Action mFinishedCallback;
        private InputMapObject mInputMapObject;

        public SelectLastMercenaryVisualizationItem(Entity entity, VisualizationManager visualizationManager, IGameworldInstance gameworldInstance, ISelection selection) {
            mEntity = entity;
            mVisualizationManager = visualizationManager;
            mGameworldInstance = gameworldInstance;
            mSelection = selection;
        }

        public override void Execute() {
            if (mSelection.IsControlledByMyPlayer(mEntity)) {
                mFinishedCallback = GetFinishCallback();
                ShowCharacterSelection();
            }
        }

        private void ShowCharacterSelection() {
            // Unlike looting, the block here applies in single player and multiplayer alike.
            mVisualizationManager.BlockContinueEndTurn(true);
            mVisualizationManager.InputManager.SetSimulatedCursorVisible(false);
            var allPlayerAgents = mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>().ToList();
            var templateIds = new List<int>();
            // Player agents without a TemplateReferenceComponent are skipped, so the list can be
            // shorter than the agent count.
            foreach (var playerAgent in allPlayerAgents) {
                TemplateReferenceComponent templateReferenceComponent;
                if (playerAgent.TryGetComponent(out templateReferenceComponent)) {
                    templateIds.Add(templateReferenceComponent.Reference);
                }
            }
            mSelectLastCharacterSelectionViewModel = new SelectLastCharacterSelectionViewModel(mGameworldInstance, templateIds);
            mBackgroundView = new MainMenuBackgroundPanelView();
            var characterSelectionView = new CharacterSelectionView();
            var high = mVisualizationManager.InventoryUiManager.UiManager.GetLayer(PrivivioUILayerId.High);
            // The background is moved to the front first and the selection view after it, so the
            // selection view ends up in front of the background.
            high.TransferObject(mBackgroundView.gameObject);
            high.MoveToFront(mBackgroundView.gameObject);
            high.TransferObject(characterSelectionView.gameObject);
            high.MoveToFront(characterSelectionView.gameObject);
            mSelectLastCharacterSelectionUIController = new SelectLastCharacterSelectionUIController(
                characterSelectionView, mSelectLastCharacterSelectionViewModel, mVisualizationManager.InputManager, ConfirmSelection);
            mSelectLastCharacterSelectionUIController.Show(true);
            // The handle is kept so ConfirmSelection pops exactly this map.
            mInputMapObject = mVisualizationManager.InputManager.PushMap(InputMaps.OptionsMenu);
        }

        /// <summary>
        /// Undoes ShowCharacterSelection, popping the input map before the views are destroyed. The
        /// finish callback is invoked last, after the turn block and cursor are restored.
        /// </summary>
        private void ConfirmSelection() {
            mVisualizationManager.InputManager.PopMap(mInputMapObject);
            UnityEngine.Object.Destroy(mBackgroundView.gameObject);
            UnityEngine.Object.Destroy(mSelectLastCharacterSelectionUIController.GameObject);
            mSelectLastCharacterSelectionUIController.Dispose();
            mSelectLastCharacterSelectionUIController = null;
            mVisualizationManager.BlockContinueEndTurn(false);
            mVisualizationManager.InputManager.SetSimulatedCursorVisible(true);
            mFinishedCallback?.Invoke();
        }

        public override bool IsAllowedToTimeout() {
            return true;
        }
    }
}
