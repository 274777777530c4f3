using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.BattleUI;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using static RENSAREN.Client.UserInterface.SquadPanelView.SquadPanelEntriesView;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController
{
    public class SquadEntryUiController : AnUIController
    {
        private const int ABSOLUTE_MAX_HEALTH = 20; // absoulue Maximum, for example status effekts can increase it
        private const int MAX_HEALTH_MAX_WIDTH = 100; // how wide the white bar should be in pixels
        private const int HEALTH_STATE_DEAD = 1441904;
        private const int HEALTH_STATE_DYING_TO_DEAD = 1441905;

        #region properties
        private readonly ICharacterViewModel mCharacterViewModel;
        private readonly ISettingsViewModel mSettingsViewModel;
        private readonly IInventoryUiManager mInventoryManager;
        private readonly IInputManager mInputManager;
        private readonly ISelection mSelection;

        public EntryView View { get; private set; }

        // AllowDirectToggle(true) will make it possible for the player to change the active Character simply
        // by clicking the character entry in the panel. AllowDirectToggle(false) will inohibit this behaviour
        private bool mAllowDirectToggle = false;
        public bool AllowDirectToggle
        {
            get
            {
                return mAllowDirectToggle;
            }
            set
            {
                // This early return keeps OnToggleChanged from being added twice, and keeps it
                // from being removed when it was never added.
                if(value == mAllowDirectToggle)
                {
                    return;
                }

                if (value)
                {
                    View.Toggle.onValueChanged.AddListener(OnToggleChanged);
                }
                else
                {
                    View.Toggle.onValueChanged.RemoveListener(OnToggleChanged);
                    // Turning direct toggling off also clears the selection shown in the whole
                    // toggle group.
                    View.Toggle.group.SetAllTogglesOff();
                }

                mAllowDirectToggle = value;
            }
        }

        private bool mIsClickable = true;
        private string mDragAndDropTextBackup;
        private bool mIsDead = false;

        private List<EntryView.RageBarMaxView> RageBar = new List<EntryView.RageBarMaxView>();
        #endregion properties

        #region constructor
        public SquadEntryUiController(GameObject instance, 
            ICharacterViewModel characterViewModel, 
            ISettingsViewModel settingsViewModel,
            ISelection selection,
            IInventoryUiManager inventoryManager,
            IInputManager inputManager)
            : base(instance)
        {            
            mInventoryManager = inventoryManager;
            mInputManager = inputManager;         
            mCharacterViewModel = characterViewModel;
            mSettingsViewModel = settingsViewModel;
            mSelection = selection;
            View = new EntryView(instance);

            // rage
            View.RageBarMax.gameObject.SetActive(false); // setting the prefab to inactive, so this creates a copy to work with      
            // Non-rebel characters get three rage segments cloned from the hidden prefab.
            // UpdateRage fills them in order, so the list order is the display order. Rebels get
            // no segments, and the adrenalin symbol is hidden.
            if (!mCharacterViewModel.VisualEntity.Entity.HasComponent<RebelComponent>())
            {
                View.AdrenalinSymbol.gameObject.SetActive(true);
                var rageBarEntry = View.RageBarMax.CloneAndActivate();
                RageBar.Add(new EntryView.RageBarMaxView(rageBarEntry));
                rageBarEntry = View.RageBarMax.CloneAndActivate();
                RageBar.Add(new EntryView.RageBarMaxView(rageBarEntry));
                rageBarEntry = View.RageBarMax.CloneAndActivate();
                RageBar.Add(new EntryView.RageBarMaxView(rageBarEntry));
            }
            else
            {
                View.AdrenalinSymbol.gameObject.SetActive(false);
            }

        }
        #endregion constructor

        #region overrides

        /// <summary>
        /// Set up the gameobjects and models, bind to events
        /// </summary>
        public override void Setup()
        {
            base.Setup();
            var resourceLoader = new LocalResourceLoader();
            if (mCharacterViewModel.VisualEntity.Entity.TryGetComponent<CharacterDefinitionComponent>(out var characterDefinition))
            {
                var portraitPath = characterDefinition.PortraitPath;

                if (!string.IsNullOrEmpty(portraitPath))
                {
                    var portraitSprite = resourceLoader.LoadResource<Sprite>(portraitPath);
                    View.Portrait.sprite = portraitSprite;
                }
                else
                {
                    View.Portrait.sprite = null;
                }                   
            }   

            Bind();

            // This runs after Bind so that View.Toggle already reflects the bindings when the
            // listener is attached. The next line then starts the entry unselected.
            AllowDirectToggle = true;
            View.Toggle.isOn = false;
            View.StatusIcon.gameObject.SetActive(false);

            // ChangeActiveEntity is subscribed before OnClick, so on a pointer click it runs
            // first.
            View.UIEventHandlers.OnPointerClickEvent += ChangeActiveEntity;
            if (mInventoryManager != null)
            {
                View.UIEventHandlers.OnPointerClickEvent += OnClick;
                View.UIEventHandlers.OnDropEvent += OnClick;
                View.UIEventHandlers.OnPointerEnterEvent += OnPointerEnter;
                View.UIEventHandlers.OnPointerExitEvent += OnPointerExit;
            }
            else
            {
                // Without an inventory manager, clickability follows the active input map instead
                // of the busy flag alone. Dispose removes this subscription under the same
                // condition.
                mInputManager.ActiveInputMapChanged += OnActiveInputMapChanged;
            }

            View.RageBarMax.Highlight.gameObject.SetActive(false);
        }

        private void Bind()
        {
            // Clear first so that calling Bind again does not stack duplicate bindings.
            BindingRepository.Clear();

            var skillVisualEntity = mCharacterViewModel.VisualEntity;
            if (skillVisualEntity != null)
            {
                BindingRepository.Bind(skillVisualEntity.SceneTypeViewModel.ActionPoints, actionPoints =>
                {
                    View.ActionPoints.Text = $"{actionPoints}";
                });
            }
            
            BindingRepository.MultiValue(mCharacterViewModel.MaximumHealth, mCharacterViewModel.CurrentHealth, UpdateHealth);
            // This sets the health bar right away instead of waiting for the first change from the
            // bound values.
            UpdateHealth(mCharacterViewModel.MaximumHealth.Value, mCharacterViewModel.CurrentHealth.Value);

            BindingRepository.MultiValue(mCharacterViewModel.MaximumRage, mCharacterViewModel.CurrentRage, UpdateRage);
            // This sets an initial fill on the prefab bar only; the cloned segments are filled by
            // UpdateRage.
            View.RageBarMax.CurrentRage.fillAmount = mCharacterViewModel.CurrentRage.Value / (float)mCharacterViewModel.MaximumRage.Value;

            BindingRepository.Bind(mCharacterViewModel.HealthState, UpdateHealthState);
            BindingRepository.BindOnce(mCharacterViewModel.CharacterName, name =>
            {
                View.CharacterName.Text = LocalizationManager.Translate(name);
            });
            BindingRepository.BindHierarchical(mCharacterViewModel.Afflictions, CreateStateView, DisposeCharacterStateView);
            BindingRepository.BindHierarchical(mCharacterViewModel.StatusEffects, CreateStateView, DisposeCharacterStateView);
            BindingRepository.Bind(mSelection.IsBusy, OnIsBusyChanged);
            BindingRepository.Bind(mCharacterViewModel.IsControlledByMyPlayer, CharacterControlChanged);
            BindingRepository.Initialize();

        }

        private void CharacterControlChanged(bool controlledByMyPlayer)
        {
            // Switch the toggle off before disabling it, so an entry that loses control does not
            // stay selected.
            if(View.Toggle.isOn && !controlledByMyPlayer)
            {
                View.Toggle.isOn = false;
            }
            
            View.Toggle.interactable = controlledByMyPlayer;
        }

        private void OnIsBusyChanged(bool isBusy)
        {
            mIsClickable = !isBusy;
        }

        /// <summary>
        /// Event-handler for when the inputmap changes. Used to determine whether it is possible to
        /// interact with a character (click it etc.)
        /// </summary>
        /// <param name="mapObject">The currently active inputMap.</param>
        private void OnActiveInputMapChanged(InputMapObject mapObject)
        {
            // While an item is picked in the inventory maps, clicks on this entry must not switch
            // characters.
            if (mInputManager.IsInputMapActive(InventoryInputMaps.PickedItem))
            {
                // active map is picked item => entry shouldn't be clickable
                mIsClickable = false;
            }
            else
            {
                // clickable
                mIsClickable = true;
            }
        }

        private void OnClick(PointerEventData eventData)
        {
            switch (GetPurpose())
            {
                case SelectedItemPurpose.DragAndDrop:
                    TransferPickedItem();
                    break;
                case SelectedItemPurpose.SkillExecution:
                    if (ExecuteSkill(eventData))
                    {
                        AbortAction();
                    }
                    break;
                default:
                    {
                        if (mSelection.IsControlledByMyPlayer(mCharacterViewModel.VisualEntity.Entity))
                        {
                            mSelection.SetRestingSkillSelectedEntity(mCharacterViewModel.VisualEntity);
                        }
                        break;
                    }
            }
            
        }

        private void TransferPickedItem()
        {
            // Item transfer is ignored while any skill is active.
            if(mSelection.ActiveEntity.ActiveSkill.Skill != null)
            {
                return;
            }
            
            var currentItem = mInventoryManager.PickedItem;
            // The picked item can be empty at this point, so there is nothing to move.
            if (currentItem.Entity == null)
            {
                return;
            }

            Entity target = mCharacterViewModel.VisualEntity.Entity;
            mInventoryManager.Input.MoveItemToInventory(currentItem.Entity, currentItem.AgentEntity, target);
        }

        protected void AbortAction()
        {
            mSelection.SelectSkill(null, null);
            mInventoryManager.AbortAction();
        }

        private void OnPointerEnter(PointerEventData eventData)
        {
            mInventoryManager.HoveredSquadPanelEntity = mCharacterViewModel.VisualEntity.Entity;
            // The current drag text is saved here so OnPointerExit can restore it when the pointer
            // leaves.
            mDragAndDropTextBackup = mInventoryManager.DragAndDropController.GetText();

            SelectedItemPurpose purpose = GetPurpose();

            switch (purpose)
            {
                case SelectedItemPurpose.DragAndDrop:
                    string charName = LocalizationManager.Translate(mCharacterViewModel.CharacterName);
                    string text = LocalizationManager.Translate("SquadEntryUiController.SendTo", charName);
                    mInventoryManager.DragAndDropController.SetText(text);
                    break;
                case SelectedItemPurpose.SkillExecution:

                    if (IsActiveSkillExecutable())
                    {
                        string skillName = mSelection.ActiveEntity.ActiveSkill.Skill.Name;
                        mInventoryManager.DragAndDropController.SetText(LocalizationManager.Translate(skillName));
                    }
                    else
                    {
                        // An empty text hides the hint for a target the skill cannot use.
                        mInventoryManager.DragAndDropController.SetText("");
                    }
                    break;
                default:
                    mInventoryManager.DragAndDropController.SetText("");
                    break;
            }            
        }

        private SelectedItemPurpose GetPurpose()
        {
            // A picked item sets the purpose. Without one, an active inventory-owner skill means
            // SkillExecution. The check below runs last, so any active skill that is not an
            // inventory-owner activity forces Undefined, even while an item is picked.
            var purpose = SelectedItemPurpose.Undefined;

            if(mInventoryManager.PickedItem.Entity != null)
            {                
                purpose = mInventoryManager.PickedItem.Purpose;
            }
            else if(mSelection.ActiveEntity.ActiveSkill.Skill != null && 
                mSelection.ActiveEntity.ActiveSkill.Skill.Activity.IsInventoryOwnerActivity())
            {
                purpose = SelectedItemPurpose.SkillExecution;
            }

            if(mSelection.ActiveEntity.ActiveSkill.Skill != null &&
            !mSelection.ActiveEntity.ActiveSkill.Skill.Activity.IsInventoryOwnerActivity())
            {
                purpose = SelectedItemPurpose.Undefined;
            }

            return purpose;
        }

        private void OnPointerExit(PointerEventData eventData)
        {
            mInventoryManager.HoveredSquadPanelEntity = null;

            // The text is restored only while the drag hint is shown.
            if(mInventoryManager.DragAndDropController.IsVisible())
            {
                mInventoryManager.DragAndDropController.SetText(mDragAndDropTextBackup);
            }
        }

        /// <summary>
        /// Ask the skill, if the target will be valid(selected squad member).
        /// </summary>
        /// <returns></returns>
        private bool IsActiveSkillExecutable()
        {
            // Entries that do not allow direct toggling are never valid skill targets.
            if (mAllowDirectToggle == false)
            {
                return false;
            }

            if (mSelection.ActiveEntity.ActiveSkill.Skill == null ||
                !mSelection.ActiveEntity.ActiveSkill.Skill.Activity.IsInventoryOwnerActivity())
            {
                return false;
            }
            Entity targetEntity = mCharacterViewModel.VisualEntity.Entity;

            // test if the selected skill is an inventory skill, selected target is valid and then
            // use it on the selected target
            var result = mSelection.ActiveEntity.ActiveSkill.EvaluateTargetPosition(
                IntVector2D.InvalidVector, 
                targetEntity);

            return result.SkillWasSuccessful;
        }

        private bool ExecuteSkill(PointerEventData eventData)
        {
            if (IsActiveSkillExecutable())
            {
                // This uses the selection's interaction path with this character as the target.
                mSelection.InteractWith(mCharacterViewModel.VisualEntity);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Event-handler for when the Toggle button is clicked. Changes the activeEntity
        /// in the Game to be the character this entry controller belongs to
        /// </summary>
        /// <param name="obj">The PointerEvent, unused in this case.</param>
        private void ChangeActiveEntity(PointerEventData eventData)
        {
            // Changes are prevented, sadge. :(
            if (mAllowDirectToggle == false)
            {
                return;
            }
            
            // Changes are prevented AND we have clicked on a Character we don't even control.
            // - Why did you try this?
            // So we will always prevent it.
            if (!mCharacterViewModel.IsControlledByMyPlayer.Value)
            {
                return;
            }

            // changes are prevented because we are either with a trick on the character,
            // the selected character will use an item/heal, so we don't want change the controlled character
            if ((mInventoryManager?.PickedItem?.Entity != null) ||
                (mSelection.ActiveEntity.ActiveSkill.Skill != null &&
                mSelection.ActiveEntity.ActiveSkill.Skill.Activity.IsInventoryOwnerActivity()))
            {
                return;
            }

            // if the entry is not clickable, that means it is in the scenario ui where it should not be
            // switched entities. also the inventoryManager should be null because the click
            // look can happen in the inventory for pure inventory skills
            if (!mIsClickable && mInventoryManager == null)
            {
                return;
            }

            View.Toggle.isOn = true;
            // Notifying the group switches the other entries off, so only one stays on.
            View.Toggle.group.NotifyToggleOn(View.Toggle);
        }

        private void UpdateHealthState(int healthState)
        {
            // Both the dead state and the dying-to-dead state dim the entry to a quarter and block
            // all interaction through the CanvasGroup.
            if (healthState == HEALTH_STATE_DEAD || healthState == HEALTH_STATE_DYING_TO_DEAD)
            {
                mIsDead = true;
                View.CanvasGroup.alpha = 0.25f;
                View.CanvasGroup.interactable = false;
            }
            else
            {
                mIsDead = false;
                View.CanvasGroup.alpha = 1f;
                View.CanvasGroup.interactable = true;
            }
        }

        private void UpdateRage(int maxRage, int currentRage)
        {
            if (mCharacterViewModel.VisualEntity.Entity.HasComponent<RebelComponent>())
            {
                View.RagePoints.Text = "";
                View.Separator.gameObject.SetActive(false);
                return;
            }

            // Each segment stands for 3 rage. For example, currentRage 7 gives 2.33. Segment 0
            // gets fill 2.33 and segment 1 gets 1.33; Image.fillAmount clamps both to full, and
            // both are highlighted. Segment 2 gets 0.33, a partial fill with no highlight. Any
            // segment whose index is past currRage gets a negative fill, which shows as empty.
            float currRage = currentRage / 3f;

            for(int i = 0; i < RageBar.Count; i++)
            {
                RageBar[i].CurrentRage.fillAmount = (currRage - i);
                RageBar[i].Highlight.gameObject.SetActive((currRage - i) >= 1);
            }
            View.Separator.gameObject.SetActive(true);
            // Integer division shows whole segments only, so 7 shows "2".
            View.RagePoints.Text = string.Format("{0}", currentRage/3);
        }

        private void DisposeCharacterStateView(ICharacterStatusViewModel viewModel, BattleCharacterStateUIController characterStateController)
        {
            characterStateController.Dispose();
        }

        private BattleCharacterStateUIController CreateStateView(ICharacterStatusViewModel viewModel, BindingRepository bindingRepository)
        {
            return new BattleCharacterStateUIController(View.StatusIcon.CloneAndActivate(), viewModel);
        }

        /// <summary>
        /// Toggle is an EntryView-Exclusive feature, maps to onValueChanged( L / R etc. )
        /// </summary>
        /// <param name="isToggleOn">If the toggle button changed because the user clicked somewhere else, or because the toggle was flicked on.</param>
        private void OnToggleChanged(bool isToggleOn)
        {
            if (!mCharacterViewModel.IsControlledByMyPlayer.Value)
            {
                return;
            }

            // Changes are prevented because of some weird characterclickshenanigans or because we clicked while the entity is clickable.
            // Weird characterclicks.
            if (!mIsClickable && mInventoryManager == null)
            {
                View.Toggle.interactable = mSelection.ActiveEntity.VisualEntity == mCharacterViewModel.VisualEntity;
                View.Toggle.isOn = mSelection.ActiveEntity.VisualEntity == mCharacterViewModel.VisualEntity;
                return;
            }

            if(!isToggleOn)
            {
                // An entry that was switched off cannot be clicked back on through the toggle
                // itself; ChangeActiveEntity switches it on instead.
                View.Toggle.interactable = false;
                return;
            }
            else
            {
                View.Toggle.interactable = true;
            }


            // The active entity is set only when it differs, which avoids re-selecting the same
            // character.
            if (mSelection.ActiveEntity.VisualEntity != mCharacterViewModel.VisualEntity)
            {
                mSelection.SetActiveEntity(mCharacterViewModel.VisualEntity, false, true);
            }

            // The camera is moved only when the auto-focus setting is Off.
            if (mCharacterViewModel.VisualEntity != null && 
                mSettingsViewModel.GameplaySettingsViewModel.AutoFocusCharacterOnSelect.Value.Type == RENSAREN.Client.Settings.SettingsEnabledDefinition.DefinitionType.Disabled)
            {
                var targetEntity = mCharacterViewModel.VisualEntity.Entity;
                mSelection.MoveCameraToEntity(targetEntity, targetEntity, CameraMovementType.MoveTo);
            }
        }

        /// <summary>
        /// Updates the Fill Amount of the HealthBars according to MaxHealth and CurrentHealth.
        /// Width of the White part representing Maximum Health is 
        /// between 0 and <see cref="MAX_HEALTH_MAX_WIDTH"/> in pixels(why?).
        /// By default this is a max of 100px when maxHealth is 20.
        /// </summary>
        /// <param name="maxHealthValue">The Maximum of Characters Health.</param>
        /// <param name="currentHealthValue">The Current Health of Character, between 0 and maxHealth.</param>
        private void UpdateHealth(int maxHealthValue, int currentHealthValue)
        {
            // The white bar scales with max health against a cap of 20. For example, max 12 gives
            // 12 / 20 * 100 = 60px, and max 25 would give 125px but is capped at 100px.
            float maxHealthWhiteBarWidth = Mathf.Min((maxHealthValue / (float)ABSOLUTE_MAX_HEALTH) * MAX_HEALTH_MAX_WIDTH, MAX_HEALTH_MAX_WIDTH);
            View.PersonalHealthMax.rectTransform.sizeDelta = new Vector2(maxHealthWhiteBarWidth, View.PersonalHealthMax.rectTransform.sizeDelta.y);

            // For example, 9 of 12 health gives a fill of 0.75.
            float currentHealthPercentage= ((float)currentHealthValue) / maxHealthValue;
            // The mask is kept 2px smaller than the white bar in each direction, so a border stays
            // visible. It must be sized after the white bar, because it reads that bar's new
            // width.
            View.CurrentHealthMask.rectTransform.sizeDelta = new Vector2(View.PersonalHealthMax.rectTransform.sizeDelta.x - 2.0f, View.PersonalHealthMax.rectTransform.sizeDelta.y -2.0f);
            View.CurrentHealth.fillAmount = currentHealthPercentage;
        }
        #endregion overrides

        #region IDisposable Implementation
        public override void Dispose()
        {
            // destroy the unity3d object, the SquadPanelView.cs clone
            if (View != null && View.gameObject != null)
            {
                GameObject.Destroy(View.gameObject);
                View = null;
            }

            // only unsubscribe when it was subscribed before (this is the case, when the mInventory is null)
            if (mInventoryManager == null)
            {
                mInputManager.ActiveInputMapChanged -= OnActiveInputMapChanged;
            }

            // base.Dispose() takes care of all other things
            base.Dispose();
        }
        #endregion IDisposable Implementation
    }
}
