/*
 * Keeps the enemy panel in step with the targets of the active entity's selected item. Each time
 * the active entity changes to one with a visual, Bind drops the previous bindings and binds that
 * entity's target collection hierarchically. One BattleEnemyEntryUIController is created per
 * target and disposed when the target leaves. Creating an entry marks the target's visual state as
 * targetable with its chance to hit, and destroying one reverses that. Entries sit in a dictionary
 * keyed by entity and are re-sorted by chance whenever the chance or the target list reports a
 * change.
 */
namespace RENSAREN.Client.UIController.BattleUI
{
    using System;
    using Dalvevio.Platform;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
    using System.Linq;
    using StateMachine;
    using UnityCommons.ResourceLoading;
    using static UserInterface.CombatUIView;
    using static UserInterface.EnemiesPanelView;
    using UnityCommons.Input;
    using Dalvevio.Unity.NGUI.DataBinding;
    using UnityEngine;
    using Selection;
    using Visualization;
    using Visualization.Agents;
    using ViewModels;
    using Skillbar;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Mission.State;

    public class BattleEnemyPanelUIController : AnUIController
    {
        private readonly IBattleViewModel mBattleViewModel;
        private readonly IChanceForSuccessData mChanceForSuccessData;
        private readonly EnemiesPanelView mEnemiesPanel;
        private readonly ISelection mSelection;
        private readonly IDisposable mInputActionList;
        private IVisualEntityRegistry mRegistry;
        private readonly SkillbarUIController mSkillBarUIController;

        /// <summary>
        /// Maps each target Entity to its entry. It is filled only by CreateEnemyEntryPanel,
        /// emptied by DestroyEnemyEntryPanel and Dispose, and is the set ReorderTargetList sorts.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity, BattleEnemyEntryUIController> mEnemyEntries = new System.Collections.Generic.Dictionary<global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity, BattleEnemyEntryUIController>();

        public BattleEnemyPanelUIController(EnemiesPanelView enemiesPanel,IBattleViewModel battleViewModel,
                                            IChanceForSuccessData chanceForSuccessData,
                                            IInputManager inputManager,
                                            IVisualEntityRegistry visualEntityRegistry,
                                            SkillbarUIController skillbarUIController)
            : base(enemiesPanel.gameObject)
        {
            mSkillBarUIController = skillbarUIController;
            mEnemiesPanel = enemiesPanel;
            mBattleViewModel = battleViewModel;
            mChanceForSuccessData = chanceForSuccessData;

            mSelection = mBattleViewModel.Selection;
            mRegistry = visualEntityRegistry;

            // The template entry stays hidden; visible entries are clones made with
            // CloneAndActivate.
            mEnemiesPanel.Entry.gameObject.SetActive(false);

            // No target binding exists until the first active-entity change, so the panel stays
            // empty until then.
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;

            mInputActionList = inputManager.Register();
        }

        /// <summary>
        /// Entries are disposed directly here rather than through DestroyEnemyEntryPanel, so the
        /// targets' visual states are not reset to untargetable.
        /// </summary>
        public override void Dispose()
        {
            mInputActionList.Dispose();
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;

            foreach (Entity entity in mEnemyEntries.Keys)
            {
                mEnemyEntries[entity].Dispose();
            }

            mEnemyEntries.Clear();

            base.Dispose();
        }

        private void Bind()
        {
            // Clearing first drops the previous active entity's bindings, so its target list no
            // longer feeds this panel.
            BindingRepository.Clear();
            var activeVisualEntity = mSelection.ActiveEntity.VisualEntity as IVisualEntity;
            // The null-conditional chains yield null when the active visual is not an
            // IVisualEntity, and those nulls are passed to Bind unchanged.
            var cthChanged = activeVisualEntity?.SkillsViewModel.CTHChanged;

            // The bool payload is ignored; any CTH change re-sorts the list.
            Action<bool> onCthChanged = v =>
            {
                ReorderTargetList();
            };

            BindingRepository.Bind(cthChanged, onCthChanged);

            var targetsUpdated = activeVisualEntity?.SelectedItemViewModel.TargetsUpdated;
            BindingRepository.Bind(targetsUpdated, OnTargetsUpdated);

            var targets = activeVisualEntity?.SelectedItemViewModel.Targets;
            // Each added target calls CreateEnemyEntryPanel. Each removed one calls
            // DestroyEnemyEntryPanel with the entry that creation returned, which may be null.
            BindingRepository.BindHierarchical(targets, CreateEnemyEntryPanel, DestroyEnemyEntryPanel);

            BindingRepository.Initialize();
        }

        private void OnTargetsUpdated(bool updated)
        {
            if (updated)
            {
                ReorderTargetList();
            }
        }

        private void ReorderTargetList()
        {
            // Highest chance comes first and ties go by ascending entity Id, so -1 chances sort
            // last. For example, chances 0.5 (Id 7), 0.8 (Id 9) and 0.5 (Id 3) give index 0 to Id
            // 9, 1 to Id 3 and 2 to Id 7.
            var orderedEnemyEntries = mEnemyEntries.OrderByDescending(kvp => kvp.Value.ChanceForSuccess).ThenBy(kvp => kvp.Key.Id);

            int index = 0;
            foreach (var targetEntryController in orderedEnemyEntries)
            {
                targetEntryController.Value.SetIndex(index);
                index++;
            }
        }

        private void DestroyEnemyEntryPanel(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity entity, BattleEnemyEntryUIController entryUiController)
        {
            CharacterVisualStateComponent visualState;
            IVisualEntity targetVisualEntity;
            // An entity missing from the registry skips the visual-state reset, but its entry is
            // still disposed and removed.
            mRegistry.TryGet(entity.Id, out targetVisualEntity);
            if (targetVisualEntity != null)
            {
                if (targetVisualEntity.Entity.TryGetComponent(out visualState))
                {
                    // Reverses what CreateEnemyEntryPanel set: the target becomes untargetable and
                    // its chance -1.
                    visualState.SetTargetable(false);
                    visualState.SetCurrentCth(-1);
                }
            }

            if (entryUiController != null)
            {
                entryUiController.Dispose();
            }

            // Dictionary.Remove on a missing key does nothing, so entities that never got an entry
            // pass through safely.
            mEnemyEntries.Remove(entity);
        }


        /// <summary>
        /// Returns null when the target has no visual entity in the registry; otherwise the active
        /// entity's selected-item view model evaluates it. Assumes the active visual is an
        /// IVisualEntity.
        /// </summary>
        private ActivityEvaluationResult GetTargetResult(global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity entity)
        {
            IVisualEntity targetVisualEntity;
            if (mRegistry.TryGet(entity.Id, out targetVisualEntity))
            {
                var selectedItemViewModel = ((IVisualEntity)mSelection.ActiveEntity.VisualEntity).SelectedItemViewModel;

                return selectedItemViewModel.GetTargetResult(targetVisualEntity);
            }
            return null;
        }

        private BattleEnemyEntryUIController CreateEnemyEntryPanel(global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity entity, BindingRepository bindingRepository)
        {
            IVisualEntity targetEntity;
            mRegistry.TryGet(entity.Id, out targetEntity);

            ActivityEvaluationResult result = GetTargetResult(entity);

            if (targetEntity != null)
            {
                CharacterVisualStateComponent visualState;
                if (targetEntity.Entity.TryGetComponent(out visualState))
                {
                    float cth = -1;

                    // Skills use the evaluated chance, or -1 when it is missing.
                        // Here the result is dereferenced without a null check, unlike in the
                        // entry controller.
                        cth = result.SourceWorkspace.ChanceForSuccess.HasValue ? result.SourceWorkspace.ChanceForSuccess.Value : -1;

                    // The visual state gets the same chance value that the entry itself computes
                    // from result.
                    visualState.SetCurrentCth(cth);
                    visualState.SetTargetable(true);
                }

                // Each entry gets its own clone of the hidden template; the entry owns the clone
                // and destroys it in its Dispose.
                var newEnemyEntry = new BattleEnemyEntryUIController(mEnemiesPanel.Entry.CloneAndActivate(),
                                                                     targetEntity, mSelection,
                                                                     mChanceForSuccessData,
                                                                     result, mSkillBarUIController);

                // Dictionary.Add throws if the entity already has an entry, so a target must be
                // removed before it is added again.
                mEnemyEntries.Add(targetEntity.Entity, newEnemyEntry);
                return newEnemyEntry;
            }

            // Targets with no registered visual entity get no entry; the null returned here is
            // later passed back to DestroyEnemyEntryPanel.
            return null;
        }
        private void OnActiveEntityChanged(object sender, System.EventArgs e)
        {
            // A null visual leaves the previous bindings and entries in place.
            if (mSelection.ActiveEntity.VisualEntity == null)
            {
                return;
            }
            Bind();
        }
    }
}
