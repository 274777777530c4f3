/*
 * Drives one character entry in a meta-skill target selection panel. It clones three rage bar
 * segments and a concealment icon from template views, and binds the character view model's
 * health, rage, action points, name, afflictions and status effects to the entry's widgets.
 * Pointer events are sorted by GetPurpose into item transfer, skill execution or resting-skill
 * selection, and hovering swaps the drag-and-drop caption, which is restored on exit. The
 * constructor subscribes to the active skill change so the toggle's interactability follows a dry
 * run of that skill against this character, and Dispose removes that subscription. Setup must run
 * after construction to create the bindings and event handlers.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.BattleUI;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using static RENSAREN.Client.UserInterface.WorldMapUIView.MetaSkillTargetSelectionPanelView.MetaSkillTargetPanelEntriesView;

namespace RENSAREN.Client.UIController {
    public class MetaSkillTargetSelectionEntryUIController : AnUIController {
        /// <summary>
        /// UpdateHealth uses these two constants to scale the max-health bar: a maximum health of
        /// ABSOLUTE_MAX_HEALTH or more gets the full MAX_HEALTH_MAX_WIDTH width.
        /// </summary>
        private const int ABSOLUTE_MAX_HEALTH = 20;
        private const int MAX_HEALTH_MAX_WIDTH = 140;
        /// <summary>
        /// UpdateHealthState compares the bound HealthState against this value to dim the entry and
        /// make it non-interactive.
        /// </summary>
        private const int HEALTH_STATE_DEAD = 1441904;
        /// <summary>
        /// Gates both ChangeActiveEntity and IsActiveSkillExecutable. Setup sets it to true.
        /// </summary>
        public bool AllowDirectToggle {
            get => mAllowDirectToggle;
            set => mAllowDirectToggle = value;
        }

        public EntryView View { get; }

        private EntryView.StatusIconView ConcealmentView { get; set; }
        /// <summary>
        /// Holds the three cloned segments. Each segment stands for three rage points, as
        /// UpdateRage divides current rage by three.
        /// </summary>
        private List<EntryView.RageBarMaxView> RageBar = new List<EntryView.RageBarMaxView>();
        private readonly ICharacterViewModel mCharacterViewModel;
        private readonly IInventoryUiManager mInventoryManager;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly ISelection mSelection;
        private bool mAllowDirectToggle;

        /// <summary>
        /// OnPointerEnter saves the drag-and-drop caption here before overwriting it, and
        /// OnPointerExit restores it.
        /// </summary>
        private string mDragAndDropTextBackup;
        /// <summary>
        /// Lets a non-dead state restore alpha and interactability only after the entry was
        /// actually dimmed.
        /// </summary>
        private bool mIsDead;
        private int mOldRage;


        public MetaSkillTargetSelectionEntryUIController(GameObject instance, ICharacterViewModel characterViewModel,
            ISelection selection,
            IInventoryUiManager inventoryManager, IGameworldInstance gameworldInstance) : base(instance) {
            mInventoryManager = inventoryManager;
            mGameworldInstance = gameworldInstance;
            mCharacterViewModel = characterViewModel;
            mSelection = selection;
            View = new EntryView(instance);
            // The template stays hidden. Only its three clones below are shown as rage segments.
            View.RageBarMax.gameObject.SetActive(false);
            var rageBarObj = View.RageBarMax.CloneAndActivate();
            RageBar.Add(new EntryView.RageBarMaxView(rageBarObj));
            rageBarObj = View.RageBarMax.CloneAndActivate();
            RageBar.Add(new EntryView.RageBarMaxView(rageBarObj));
            rageBarObj = View.RageBarMax.CloneAndActivate();
            RageBar.Add(new EntryView.RageBarMaxView(rageBarObj));
            // This clone's visibility is driven by Show rather than by the status bindings.
            ConcealmentView = new EntryView.StatusIconView(View.StatusIcon.CloneAndActivate());
            // The handler keeps a reference to this controller through the selection, so Dispose
            // must unsubscribe it.
            selection.ActiveEntity.ActiveSkill.OnActiveSkillChanged += OnActiveSkillChanged;
        }

        /// <summary>
        /// Dry-runs the active skill with this character's grid position and entity as the target,
        /// so nothing is executed. With no skill selected the toggle becomes non-interactable.
        /// </summary>
        private void OnActiveSkillChanged(object sender, EventArgs e) {
            var canPerformSkill = false;
            var skillDefinition = mSelection.ActiveEntity.ActiveSkill.Skill;
            if (skillDefinition != null) {
                var context = mGameworldInstance.SkillSystem.GetSkillConfigurationActivityContext(skillDefinition.Id, mSelection.ActiveEntity.ActiveSkill.SkillConfigurationIndex);
                canPerformSkill = mGameworldInstance.ActivityDryRunner.DryRunActivity(skillDefinition.Id, context,
                    mSelection.ActiveEntity.Entity,
                    mCharacterViewModel.VisualEntity.Entity.GetAgentGridPosition(),
                    mCharacterViewModel.VisualEntity.Entity, null, 0).SkillWasSuccessful;
            }

            View.Toggle.interactable = canPerformSkill;
        }

        public override void Setup() {
            base.Setup();
            var resourceLoader = new LocalResourceLoader();
            // The portrait changes only when the entity has a CharacterDefinitionComponent. An
            // empty or null path clears the sprite.
            if (mCharacterViewModel.VisualEntity.Entity
                .TryGetComponent<CharacterDefinitionComponent>(out var definition)) {
                var portraitPath = definition.PortraitPath;
                if (!string.IsNullOrEmpty(portraitPath)) {
                    var sprite = resourceLoader.LoadResource<Sprite>(portraitPath);
                    View.Portrait.sprite = sprite;
                }
                else
                    View.Portrait.sprite = null;
            }

            BindingRepository.Clear();

            var visualEntity = mCharacterViewModel.VisualEntity;

            if (visualEntity != null)
                BindingRepository.Bind(visualEntity.SceneTypeViewModel.ActionPoints,
                    actionPoints => { View.ActionPoints.Text = $"{actionPoints}"; });

            // Health and rage each depend on two values, so they are bound as pairs and the update
            // receives both.
            BindingRepository.MultiValue(mCharacterViewModel.MaximumHealth, mCharacterViewModel.CurrentHealth,
                UpdateHealth);
            // Also called directly with the current values so the bar is sized immediately in
            // Setup.
            UpdateHealth(mCharacterViewModel.MaximumHealth.Value, mCharacterViewModel.CurrentHealth.Value);

            BindingRepository.MultiValue(mCharacterViewModel.MaximumRage, mCharacterViewModel.CurrentRage, UpdateRage);

            View.RageBarMax.CurrentRage.fillAmount = (float) mCharacterViewModel.CurrentRage.Value /
                                                     mCharacterViewModel.MaximumRage.Value;

            BindingRepository.Bind(mCharacterViewModel.HealthState, UpdateHealthState);

            BindingRepository.BindOnce(mCharacterViewModel.CharacterName,
                name => {
                    View.CharacterName.Text = LocalizationManager.Translate(name);
                });

            // Each affliction and status effect gets its own BattleCharacterStateUIController on a
            // fresh status icon clone, which is disposed when that view model is released.
            BindingRepository.BindHierarchical(mCharacterViewModel.Afflictions, CreateStateView,
                DisposeCharacterStateView);

            BindingRepository.BindHierarchical(mCharacterViewModel.StatusEffects, CreateStateView,
                DisposeCharacterStateView);

            BindingRepository.Initialize();

            AllowDirectToggle = true;
            View.Toggle.isOn = false;
            View.StatusIcon.gameObject.SetActive(false);
            // ChangeActiveEntity is registered on every entry. The remaining handlers are added
            // only with an inventory manager, because they dereference it.
            View.UIEventHandlers.OnPointerClickEvent += ChangeActiveEntity;

            if (mInventoryManager != null) {
                View.UIEventHandlers.OnPointerClickEvent += OnClick;
                View.UIEventHandlers.OnDropEvent += OnClick;
                View.UIEventHandlers.OnPointerEnterEvent += OnPointerEnter;
                View.UIEventHandlers.OnPointerExitEvent += OnPointerExit;
            }

            View.RageBarMax.Highlight.gameObject.SetActive(false);
        }

        /// <summary>
        /// Handles both clicks and drops. The purpose decides whether this transfers an item,
        /// executes the selected skill, or marks the character for the resting skill when the local
        /// player controls it.
        /// </summary>
        private void OnClick(PointerEventData eventData) {
            switch (GetPurpose()) {
                case SelectedItemPurpose.DragAndDrop:
                    TransferPickedItem();
                    break;
                case SelectedItemPurpose.SkillExecution:
                    // After a successful execution, the skill selection and the pending inventory
                    // action are cleared.
                    if (ExecuteSkill()) AbortAction();
                    break;

                default:
                    if (mSelection.IsControlledByMyPlayer(mCharacterViewModel.VisualEntity.Entity)) {
                        mSelection.SetRestingSkillSelectedEntity(mCharacterViewModel.VisualEntity);
                    }

                    break;
            }
        }


        private void TransferPickedItem() {
            // No item is transferred while a skill is selected, even when an item is picked.
            if (mSelection.ActiveEntity.ActiveSkill.Skill != null) return;
            var pickedItem = mInventoryManager.PickedItem;
            if (pickedItem.Entity != null) {
                var characterEntity = mCharacterViewModel.VisualEntity.Entity;
                mInventoryManager.Input.MoveItemToInventory(pickedItem.Entity, pickedItem.AgentEntity, characterEntity);
            }
        }

        protected void AbortAction() {
            mSelection.SelectSkill(null);
            mInventoryManager.AbortAction();
        }

        /// <summary>
        /// The backup is taken before any SetText call below, so exit can restore the caption shown
        /// before hovering.
        /// </summary>
        private void OnPointerEnter(PointerEventData eventData) {
            mInventoryManager.HoveredSquadPanelEntity = mCharacterViewModel.VisualEntity.Entity;
            mDragAndDropTextBackup = mInventoryManager.DragAndDropController.GetText();
            var purpose = GetPurpose();
            switch (purpose) {
                case SelectedItemPurpose.DragAndDrop:
                    var characterName = LocalizationManager.Translate(mCharacterViewModel.CharacterName);
                    var text = LocalizationManager.Translate("SquadEntryUiController.SendTo", characterName);
                    mInventoryManager.DragAndDropController.SetText(text);
                    return;
                case SelectedItemPurpose.SkillExecution:
                    if (IsActiveSkillExecutable()) {
                        var skillName = mSelection.ActiveEntity.ActiveSkill.Skill.Name;
                        var skillText = LocalizationManager.Translate(skillName);
                        mInventoryManager.DragAndDropController.SetText(skillText);
                        return;
                    }
                    break;
            }

            // Reached for an undefined purpose or a skill that cannot run on this character, and
            // clears the caption.
            mInventoryManager.DragAndDropController.SetText("");
        }

        /// <summary>
        /// A picked item takes precedence. Its own purpose is used, and SkillExecution is returned
        /// only when nothing is picked but a skill is active.
        /// </summary>
        private SelectedItemPurpose GetPurpose() {
            SelectedItemPurpose purpose = SelectedItemPurpose.Undefined;
            if (mInventoryManager.PickedItem.Entity != null) {
                purpose = mInventoryManager.PickedItem.Purpose;
            }
            else if (mSelection.ActiveEntity.ActiveSkill.Skill != null) {
                purpose = SelectedItemPurpose.SkillExecution;
            }

            return purpose;
        }

        private void OnPointerExit(PointerEventData eventData) {
            mInventoryManager.HoveredSquadPanelEntity = null;
            if (mInventoryManager.DragAndDropController.IsVisible())
                mInventoryManager.DragAndDropController.SetText(mDragAndDropTextBackup);
        }

        /// <summary>
        /// Requires direct toggling to be allowed and the skill's activity to be an inventory-owner
        /// activity. Target evaluation with an invalid position and this character as the entity
        /// must also succeed.
        /// </summary>
        private bool IsActiveSkillExecutable() {
            if (!mAllowDirectToggle) return false;

            return mSelection.ActiveEntity.ActiveSkill.Skill != null &&
                   mSelection.ActiveEntity.ActiveSkill.Skill.Activity.IsInventoryOwnerActivity() &&
                   mSelection.ActiveEntity.ActiveSkill
                      .EvaluateTargetPosition(IntVector2D.InvalidVector, mCharacterViewModel.VisualEntity.Entity)
                      .SkillWasSuccessful;
        }

        private bool ExecuteSkill() {
            if (IsActiveSkillExecutable()) {
                mSelection.InteractWith(mCharacterViewModel.VisualEntity);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Skipped while an item is picked or an inventory-owner skill is selected, so those clicks
        /// are left to OnClick. The null-conditionals let it run without an inventory manager.
        /// </summary>
        private void ChangeActiveEntity(PointerEventData eventData) {
            if (!mAllowDirectToggle) return;
            if (mInventoryManager?.PickedItem?.Entity != null ||
                mSelection.ActiveEntity.ActiveSkill.Skill != null &&
                mSelection.ActiveEntity.ActiveSkill.Skill.Activity.IsInventoryOwnerActivity())
                return;

            View.Toggle.isOn = true;
            // The toggle group is notified so the group can react to this entry turning on.
            View.Toggle.group.NotifyToggleOn(View.Toggle);
        }

        /// <summary>
        /// Any other state restores the entry only if it had been dimmed.
        /// </summary>
        private void UpdateHealthState(int healthState) {
            if (healthState == HEALTH_STATE_DEAD) {
                mIsDead = true;
                View.CanvasGroup.alpha = 0.25f;
                View.CanvasGroup.interactable = false;
            }
            else if (mIsDead) {
                mIsDead = false;
                View.CanvasGroup.alpha = 1;
                View.CanvasGroup.interactable = true;
            }
        }

        /// <summary>
        /// For example, currentRage 5 gives relative 1.667. Segment 0 gets fill 1.667, which the
        /// image clamps to full, and is highlighted. Segment 1 gets 0.667 without a highlight, and
        /// segment 2 gets a negative fill, which shows empty. The label shows 5 / 3 = 1 through
        /// integer division.
        /// </summary>
        private void UpdateRage(int maxRage, int currentRage) {
            var relative = currentRage / 3.0f;
            for (var i = 0; i < RageBar.Count; i++) {
                RageBar[i].CurrentRage.fillAmount = relative - i;
                RageBar[i].Highlight.gameObject.SetActive(relative - i >= 1f);
            }

            View.RagePoints.Text = $"{currentRage / 3}";
        }

        private void DisposeCharacterStateView(ICharacterStatusViewModel viewModel,
            BattleCharacterStateUIController characterStateController) {
            characterStateController.Dispose();
        }


        /// <summary>
        /// The binding repository argument is not used; each view only needs a fresh icon clone and
        /// its status view model.
        /// </summary>
        private BattleCharacterStateUIController CreateStateView(ICharacterStatusViewModel viewModel,
            BindingRepository bindingRepository) {
            return new BattleCharacterStateUIController(
                View.StatusIcon.CloneAndActivate(),
                viewModel);
        }

        private void OnToggleChanged(bool isToggleOn) {
            if (!isToggleOn) {
                View.Toggle.interactable = false;
                return;
            }

            View.Toggle.interactable = true;

            if (mSelection.ActiveEntity.VisualEntity != mCharacterViewModel.VisualEntity) {
                mSelection.SetActiveEntity(mCharacterViewModel.VisualEntity, false);
            }

            if (mCharacterViewModel.VisualEntity != null) {
                mSelection.MoveCameraToEntity(mCharacterViewModel.VisualEntity.Entity,
                    mCharacterViewModel.VisualEntity.Entity, CameraMovementType.MoveTo);
            }
        }

        /// <summary>
        /// For example, maxHealth 10 gives 10 / 20 * 140 = 70 width, while 30 would give 210 and is
        /// capped at 140. The current-health mask is kept 2 units smaller in both dimensions, and
        /// currentHealth 5 of 10 fills it to 0.5.
        /// </summary>
        private void UpdateHealth(int maxHealth, int currentHealth) {
            var currentMaxHealth = Mathf.Min((maxHealth / (float) ABSOLUTE_MAX_HEALTH) * MAX_HEALTH_MAX_WIDTH,
                MAX_HEALTH_MAX_WIDTH);
            View.PersonalHealthMax.rectTransform.sizeDelta = new Vector2(currentMaxHealth,
                View.PersonalHealthMax.rectTransform.sizeDelta.y);
            var healthplusmaxpercent = (float) currentHealth / maxHealth;
            View.CurrentHealthMask.rectTransform.sizeDelta = new Vector2(
                View.PersonalHealthMax.rectTransform.sizeDelta.x - 2.0f,
                View.PersonalHealthMax.rectTransform.sizeDelta.y - 2.0f);
            View.CurrentHealth.fillAmount = healthplusmaxpercent;
        }


        /// <summary>
        /// Destroys the entry's root object and unsubscribes from the active skill change.
        /// </summary>
        public override void Dispose() {
            base.Dispose();
            GameObject.Destroy(View.gameObject);
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged -= OnActiveSkillChanged;
        }

        /// <summary>
        /// The concealment icon clone is set active along with the base visibility change.
        /// </summary>
        public override void Show(bool active) {
            base.Show(active);
            ConcealmentView.gameObject.SetActive(active);
        }
    }
}
