/*
 * Shows the player's rebel squads on the world map and lets the player cycle between them. The
 * constructor hides the template entry, binds the next and previous squad glyphs, and makes the
 * switch-to-rebel-menu glyph depend on HasAnyRebelSquads. Setup runs only with multiplayer
 * authority and binds the squad collection. Each squad gets an entry controller built from an
 * activated clone of the template, and its rebel collection refreshes that glyph when rebels are
 * added. mRebelSquadEntryUIControllers mirrors the entries so SetInteractable can reach them,
 * while PreviousRebelSquad and NextRebelSquad move the selection among squads that have rebels,
 * wrapping at the ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UIController.Tooltip;
using RENSAREN.Client.UIController.WorldMapUI;
using static RENSAREN.Client.UserInterface.WorldMapUIView;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Utilities;
using Dalvevio.Multiplayer;

namespace RENSAREN.Client.UIController
{
    public class RebelSquadPanelUIController : AnUIController
    {
        #region Variables

        /// <summary>
        /// Written to the panel's GameObject name in the constructor.
        /// </summary>
        public static readonly string NAME = "RebelPanel";

        private readonly IGlyphBarUiController mGlyphBarUiController;
        private readonly TooltipUiController mWorldMapTooltipUIController;
        private readonly IWorldMapStateController mWorldMapStateController;
        private readonly RebelPanelView mRebelPanel;
        private readonly IObservableCollection<IRebelSquadViewModel> mRebelSquads;
        private readonly ISelection mSelection;
        private readonly List<RebelSquadEntryUIController> mRebelSquadEntryUIControllers = new List<RebelSquadEntryUIController>(2);
        private readonly IDisposable mGlyphBinding;

        private Entity mSelectedEntity;
        private readonly IVisualMetaAgentEntity mPlayerVisualEntity;

        private readonly IGameworldInstance mGameworldInstance;
        private readonly IMultiplayerManager  mMultiplayerManager;

        #endregion

        #region Construction

        public RebelSquadPanelUIController(IGameworldInstance gameworldInstance, RebelPanelView rebelPanel, IObservableCollection<IRebelSquadViewModel> rebelSquads, ISelection selection, IInputManager inputManager, IVisualMetaAgentEntity playerVisualEntity, IGlyphBarUiController glyphBarUiController, TooltipUiController worldMapTooltipUIController, IWorldMapStateController worldMapStateController, IMultiplayerManager multiplayerManager)
            : base(rebelPanel.gameObject)
        {
            mPlayerVisualEntity = playerVisualEntity;
            mGlyphBarUiController = glyphBarUiController;
            mWorldMapTooltipUIController = worldMapTooltipUIController;
            mWorldMapStateController = worldMapStateController;
            mRebelPanel = rebelPanel;
            mSelection = selection;
            mRebelSquads = rebelSquads;
            mGameworldInstance = gameworldInstance;
            mMultiplayerManager = multiplayerManager;

            rebelPanel.gameObject.name = NAME;

            // The template entry stays hidden; visible entries are activated clones made in
            // CreateRebelSquadEntry.
            mRebelPanel.FullGroupEntry.gameObject.SetActive(false);

            // Held until Dispose, which disposes it to release both glyphs.
            mGlyphBinding = inputManager.Glyphs.Bind(new GlyphBindingDelegate[]
            {
                UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.RebelMenu_NextRebelSquad, mRebelPanel.Anchor_TopRight),
                UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.RebelMenu_PreviousRebelSquad, mRebelPanel.Anchor_TopLeft)
            });

            // The glyph bar calls HasAnyRebelSquads to decide this glyph's visibility; RebelAdded
            // asks it to re-evaluate.
            mGlyphBarUiController.SetVisibilityPredicate(RewiredConsts.Action.WorldMap_SwitchToRebelMenu, HasAnyRebelSquads);

        }

        #endregion

        #region Private Methods

        private bool HasAuthority()
        {
            // A missing multiplayer manager counts as no authority.
            return mMultiplayerManager != null && mMultiplayerManager.HasAuthority;
        }

        private bool HasAnyRebelSquads()
        {
            // False for an empty collection or when every squad has zero rebels, and false without
            // authority even if rebels exist.
            return mRebelSquads.Any(p => p.RebelViewModels.Count > 0) && HasAuthority();
        }

        #endregion

        #region Public Methods

        public void SwitchToRebelMenu()
        {
            if (HasAnyRebelSquads())
                mWorldMapStateController.GotoRebels();
        }


        public void PreviousRebelSquad()
        {
            var currentEntity = mSelection.ActiveEntity.Entity;
            // Does nothing unless the active entity is one of the rebel squads, so other
            // selections are left alone.
            if (mRebelSquads.All(p => p.RebelSquadEntity != currentEntity))
                return;
            // Squads with no rebels are skipped when cycling.
            var rebelSquadsWithRebels = mRebelSquads.Where(p => p.RebelViewModels.Count > 0).ToList();
            if (rebelSquadsWithRebels.Count == 0)
                return;
            var currentIndex = rebelSquadsWithRebels.IndexOf(p => p.RebelSquadEntity == currentEntity);
            currentIndex--;
            // Wraps from the first squad to the last: with three squads and the current one at
            // index 0, the index becomes -1 and then 2.
            if (currentIndex < 0)
            {
                currentIndex = rebelSquadsWithRebels.Count - 1;
            }
            var nextRebelSquadEntity = rebelSquadsWithRebels.ElementAt(currentIndex);

            mSelection.SetActiveEntity(nextRebelSquadEntity.RebelSquadVisualEntity, false, false);
        }

        public void NextRebelSquad()
        {
            var currentEntity = mSelection.ActiveEntity.Entity;
            if (mRebelSquads.All(p => p.RebelSquadEntity != currentEntity))
                return;
            var rebelSquadsWithRebels = mRebelSquads.Where(p => p.RebelViewModels.Count > 0).ToList();
            if (rebelSquadsWithRebels.Count == 0)
                return;
            var currentIndex = rebelSquadsWithRebels.IndexOf(p => p.RebelSquadEntity == currentEntity);
            currentIndex++;
            // Wraps from the last squad to the first: with three squads and the current one at
            // index 2, the index becomes 3 and then 0; with one squad both methods reselect that
            // squad.
            if (currentIndex >= rebelSquadsWithRebels.Count)
            {
                currentIndex = 0;
            }
            var nextRebelSquadEntity = rebelSquadsWithRebels.ElementAt(currentIndex);

            mSelection.SetActiveEntity(nextRebelSquadEntity.RebelSquadVisualEntity, false, false);
        }

        #endregion

        #region Overrides

        public override void Setup()
        {
            // Without authority neither the base setup nor the squad binding runs, so no squad
            // entries are created.
            if (HasAuthority())
            {
                base.Setup();
                Setup(mRebelSquads);
            }

        }

        public override void SetInteractable(bool interactable)
        {
            base.SetInteractable(interactable);

            // Forwards the state to every entry currently in the mirror list.
            foreach (var rebelSquadEntryUiController in mRebelSquadEntryUIControllers)
            {
                rebelSquadEntryUiController.SetInteractable(interactable);
            }
        }

        public override void Dispose()
        {
            mGlyphBinding.Dispose();
            // Clear only drops the list's references; entries are disposed in
            // RemoveRebelSquadEntry, not here.
            mRebelSquadEntryUIControllers.Clear();
            base.Dispose();
        }

        #endregion

        #region Setup

        private void Setup(IObservableCollection<IRebelSquadViewModel> rebelSquadViewModels)
        {
            // CreateRebelSquadEntry is the create callback and RemoveRebelSquadEntry the remove
            // callback for squad items.
            BindingRepository.BindHierarchical<IRebelSquadViewModel, RebelSquadEntryUIController>(rebelSquadViewModels, CreateRebelSquadEntry, RemoveRebelSquadEntry);
            BindingRepository.Initialize();

            // Refreshes the switch-to-rebel-menu glyph once after the bindings are initialized.
            RebelAdded();
        }

        private RebelSquadEntryUIController CreateRebelSquadEntry(IRebelSquadViewModel rebelSquadViewModel, BindingRepository bindingRepository)
        {
            // Every entry gets its own activated clone of the hidden template, placed beside it
            // under the same parent.
            var rebelSquadEntryUIController = new RebelSquadEntryUIController(
                mGameworldInstance, mRebelPanel.FullGroupEntry.CloneAndActivate(),
                rebelSquadViewModel, mSelection, mPlayerVisualEntity, mWorldMapStateController, mWorldMapTooltipUIController);
            // Joining the panel's Unity UI toggle group makes the entries' toggles work as one
            // group.
            rebelSquadEntryUIController.RebelSquadEntryView.GroupEntry.Toggle.group = mRebelPanel.ToggleGroup;
            mRebelPanel.ToggleGroup.RegisterToggle(rebelSquadEntryUIController.RebelSquadEntryView.GroupEntry.Toggle);
            rebelSquadEntryUIController.Setup();


            // Recorded so SetInteractable and RemoveRebelSquadEntry can find it.
            mRebelSquadEntryUIControllers.Add(rebelSquadEntryUIController);

            // Nested binding on the squad's own rebels, registered in the repository handed to
            // this callback; each added rebel re-evaluates the switch-to-rebel-menu glyph.
            bindingRepository.BindHierarchical<IRebelViewModel>(rebelSquadViewModel.RebelViewModels, (v, b) =>
            {
            	RebelAdded();
            }, RebelRemoved);


            return rebelSquadEntryUIController;
        }

        private void RemoveRebelSquadEntry(IRebelSquadViewModel rebelSquadViewModel, RebelSquadEntryUIController rebelSquadUIController)
        {
            // Removed from the mirror list before disposal so SetInteractable never reaches a
            // disposed entry.
            mRebelSquadEntryUIControllers.Remove(rebelSquadUIController);
            rebelSquadUIController.Dispose();
        }

        #endregion

        private void RebelRemoved(IRebelViewModel rebel)
        {
        }

        private void RebelAdded()
        {
            // Re-runs the visibility predicate set in the constructor for the switch-to-rebel-menu
            // glyph.
            mGlyphBarUiController.UpdateGlyphVisibility(RewiredConsts.Action.WorldMap_SwitchToRebelMenu);
        }
    }
}
