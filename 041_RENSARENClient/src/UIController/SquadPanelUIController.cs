/*
 * Lists the squad's characters as toggle entries and keeps the highlighted entry in step with the
 * selection. Setup binds the character collection so each character gets an entry controller,
 * built from an activated clone of the hidden template and stored in mSquadEntries under its
 * entity. It then subscribes to active-entity and active-team changes, which Dispose removes.
 * Entity changes record mSelectedEntity and switch on only the matching entry's toggle, while team
 * changes allow direct toggling only in battle. The four merc-cycling glyphs share
 * UpdateCycleMercGlyph, which hides them unless more than one listed character is controlled by
 * the local player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.Unity.NGUI;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using UnityEngine;

namespace RENSAREN.Client.UIController
{
    public class SquadPanelUIController : AnUIController
    {
        #region Variables

        public static readonly string NAME = "SquadPanel";

        private readonly IObservableCollection<ICharacterViewModel> mAllCharacters;
        private readonly ISettingsViewModel mSettingsViewModel;
        private readonly IInventoryUiManager mInventoryManager;
        private readonly IInputManager mInputManager;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly ISelection mSelection;
        private readonly SquadPanelView mSquadPanel;
        /// <summary>
        /// Keyed by each view model's visual entity's Entity; Dictionary.Add throws if two view
        /// models share an entity.
        /// </summary>
        private readonly Dictionary<Entity, SquadEntryUiController> mSquadEntries = new Dictionary<Entity, SquadEntryUiController>();

        /// <summary>
        /// The last entity taken from an accepted selection change; HighlightSelectedEntity reads
        /// it, including when a new entry is created.
        /// </summary>
        private Entity mSelectedEntity;
        private readonly IDisposable mInputActionList;
        private readonly IDisposable mGlyphBinding;

        #endregion

        #region Construction

        public SquadPanelUIController(SquadPanelView squadPanel, IObservableCollection<ICharacterViewModel> allCharacters,
            ISettingsViewModel settingsViewModel, ISelection selection, IInventoryUiManager inventoryManager, IInputManager inputManager, IGameworldInstance gameworldInstance)
            : base(squadPanel.gameObject)
        {
            mInventoryManager = inventoryManager;
            mInputManager = inputManager;
            mGameworldInstance = gameworldInstance;
            mSquadPanel = squadPanel;
            mSelection = selection;
            mAllCharacters = allCharacters;
            mSettingsViewModel = settingsViewModel;
            squadPanel.gameObject.name = NAME;

            mSquadPanel.SquadPanelEntries.Entry.gameObject.SetActive(false);

            // Registers an empty action list; the returned handle is disposed in Dispose.
            mInputActionList = inputManager.Register(new InputActionDelegate[0]);

            // Next actions anchor at the bottom of the panel and previous actions at the top.
            mGlyphBinding = inputManager.Glyphs.Bind(new GlyphBindingDelegate[]
            {
                UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.Inventory_NextMerc1, mSquadPanel.Anchor_Bottom, UpdateCycleMercGlyph),
                UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.Inventory_PreviousMerc1, mSquadPanel.Anchor_Top, UpdateCycleMercGlyph),
                UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.BattleModeInteraction_NextMerc, mSquadPanel.Anchor_Bottom, UpdateCycleMercGlyph),
                UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.BattleModeInteraction_PreviousMerc, mSquadPanel.Anchor_Top, UpdateCycleMercGlyph),
            });
        }

        #endregion


        #region Overrides

        public override void Setup()
        {
            base.Setup();
            Setup(mAllCharacters);
        }

        public override void SetInteractable(bool interactable)
        {
            base.SetInteractable(interactable);

            // Forwards the state to every entry in the dictionary.
            foreach (var squadEntryUiController in mSquadEntries)
            {
                squadEntryUiController.Value.SetInteractable(interactable);
            }
        }

        public override void Dispose()
        {
            mInputActionList.Dispose();
            // These removals match the subscriptions made in Setup.
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
            mSelection.ActiveTeam.OnActiveTeamChanged -= OnActiveTeamChanged;

            // Clear drops the entries from the dictionary without disposing their controllers.
            mSquadEntries.Clear();
            mGlyphBinding.Dispose();
            base.Dispose();
        }

        #endregion

        #region Setup

        private void Setup(IObservableCollection<ICharacterViewModel> allCharacters)
        {
            // CreateSquadEntry is the create callback and DisposeSquadEntry the remove callback
            // for character items.
            BindingRepository.BindHierarchical<ICharacterViewModel, SquadEntryUiController>(allCharacters, CreateSquadEntry, DisposeSquadEntry);
            BindingRepository.Initialize();

            // Subscribed only here, so a controller that never ran Setup reacts to no selection
            // changes.
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
            mSelection.ActiveTeam.OnActiveTeamChanged += OnActiveTeamChanged;
        }

        private void OnActiveTeamChanged(object sender, EventArgs e)
        {
            var activeTeam = mSelection.ActiveTeam;
            foreach (var squadEntryUiController in mSquadEntries.Values)
            {
                // True only for a battle team; CreateSquadEntry applies the same rule so new
                // entries match the current team.
                squadEntryUiController.AllowDirectToggle = activeTeam.TeamType == ActiveTeamType.Battle;
            }
        }

        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            var activeEntity = mSelection.ActiveEntity;
            // Ignores selections without a visual entity or entity, and world-map agents, keeping
            // the previous highlight.
            if (activeEntity.VisualEntity == null || activeEntity.VisualEntity.Entity == null || activeEntity.Entity.IsWorldMapAgent())
                return;
            // When no controlled entity has standard actions left, the selection change is not
            // reflected in the panel.
            if (!mSelection.HasAnyOfMyControlledEntitiesStandardActionsLeft())
                return;
            mSelectedEntity = activeEntity.VisualEntity.Entity;
            HighlightSelectedEntity();
        }

        #endregion

        #region Helper Methods

        private bool IsWorldMapAgent()
        {
            // An empty active entity counts as not being a world-map agent.
            if (mSelection.ActiveEntity.Entity == null)
                return false;
            return mSelection.ActiveEntity.Entity.HasComponent<WorldMapAgentComponent>();
        }

        private bool IsBattleInventoryTradingOpen()
        {
            // Trading counts as open only when the inventory has a second participant during a
            // battle simulation.
            return mInventoryManager.HasSecondParticipant() && mGameworldInstance.Simulation is BattleSimulation;
        }

        private void UpdateGlyph(GlyphInfo glyphInfo, GlyphImagePanelView glyphView)
        {
            if (glyphInfo == null || glyphInfo.Sprite == null || IsWorldMapAgent() || IsBattleInventoryTradingOpen())
            {
                glyphView.Image.enabled = false;
                return;
            }
            glyphView.Image.sprite = glyphInfo.Sprite;
            glyphView.Image.enabled = true;
        }

        private void UpdateCycleMercGlyph(GlyphInfo glyphInfo, GlyphImagePanelView glyphView)
        {
            // Hidden when there is no sprite, the selection is a world-map agent, battle trading
            // is open, at most one listed entity is controlled by the local player, or the map is
            // not pacified; e.g. with two controlled mercs and every other check passing, the
            // glyph shows.
            if (glyphInfo == null || glyphInfo.Sprite == null || IsWorldMapAgent() || IsBattleInventoryTradingOpen() || mSquadEntries.Keys.Count(e => mSelection.IsControlledByMyPlayer(e)) <= 1 || !mInventoryManager.MapIsPacified())
            {
                glyphView.Image.enabled = false;
                return;
            }
            glyphView.Image.sprite = glyphInfo.Sprite;
            glyphView.Image.enabled = true;
        }

        #endregion

        #region Private Methods

        private void HighlightSelectedEntity()
        {
            // Nothing is changed until a selection has been accepted.
            if (mSelectedEntity == null) return;

            foreach (var entry in mSquadEntries)
            {
                // At most one entry ends up on: the selected entity's toggle is set on and every
                // other toggle off.
                if (entry.Key == mSelectedEntity)
                    entry.Value.View.Toggle.isOn = true;
                else
                    entry.Value.View.Toggle.isOn = false;
            }
        }

        private void DisposeSquadEntry(ICharacterViewModel viewModel, SquadEntryUiController squadEntryController)
        {
            // Disposes the controller before dropping it, using the same entity key that
            // CreateSquadEntry stored.
            squadEntryController.Dispose();
            mSquadEntries.Remove(viewModel.VisualEntity.Entity);
        }

        private SquadEntryUiController CreateSquadEntry(ICharacterViewModel viewModel, BindingRepository bindingRepository)
        {
            // In a battle simulation the entry gets no inventory manager.
            var squadEntryUiController = new SquadEntryUiController(mSquadPanel.SquadPanelEntries.Entry.CloneAndActivate(), viewModel, mSettingsViewModel, mSelection, mGameworldInstance.Simulation is BattleSimulation ? null : mInventoryManager, mInputManager);
            squadEntryUiController.Setup();
            squadEntryUiController.AllowDirectToggle = mSelection.ActiveTeam.TeamType == ActiveTeamType.Battle;

            // Stored before HighlightSelectedEntity so the new entry can be switched on if its
            // entity is already selected.
            mSquadEntries.Add(viewModel.VisualEntity.Entity, squadEntryUiController);

            HighlightSelectedEntity();

            return squadEntryUiController;
        }

        #endregion
    }
}
