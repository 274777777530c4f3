/*
 * Represents one skill button on the world-map skill panel, pairing a skill view model with a
 * created toggle view and its toggle control. Init builds the view under a parent, wires the
 * control's events and paints the button. The skill bar later passes evaluation results through
 * Update, which recolours the button. Hover, click, select and deselect events are forwarded to
 * the callbacks object. Hovering also shows the hovered skill's action cost on the active entity's
 * skill view model until the pointer leaves. Init must run before Select, DeSelect, SelectVisually
 * or Dispose, since those use the control it creates.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.Client.UIController.Controls;
using RENSAREN.Client.UIController.Skillbar;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.ResourceLoading;

namespace RENSAREN.Client.UIController.WorldMapUI.RestingSkills
{
    /// <summary>
    ///     WorldMapSkill/Glyph creation
    /// </summary>
    public class WorldMapSkill : ISkillDefinitionProvider, IDisposable
    {
        /// <summary>
        ///     Constructs a WorldMapSkill
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="skillViewModel"></param>
        /// <param name="callbacks"></param>
        public WorldMapSkill(ISelection selection, ISkillViewModel skillViewModel, IWorldMapSkillCallbacks callbacks)
        {
            mSelection = selection;
            Definition = skillViewModel.SkillDefinition;
            ViewModel = skillViewModel;
            mLocalResourceLoader = new LocalResourceLoader();
            mCallbacks = callbacks;
            // Starts as not affordable, so the button is painted inactive until the first Update.
            mLastResult = SkillEvalResult.NotAffordable;
        }


        private readonly LocalResourceLoader mLocalResourceLoader;
        private ISelection mSelection;
        private IWorldMapSkillCallbacks mCallbacks;
        private SkillEvalResult mLastResult;
        private ToggleControl mControl;

        public UserInterface.MetaSkillToggleView View { get; private set; }

        public ISkillViewModel ViewModel { get; private set; }

        /// <inheritdoc />
        public void Dispose()
        {
            // View is cleared after its GameObject is destroyed, so a later UpdateVisualState
            // returns early.
            mControl.Dispose();
            if (View != null)
            {
                UnityEngine.Object.Destroy(View.gameObject);
                View = null;
            }
        }

        public SkillDefinition Definition { get; private set; }

        public bool IsSuccessfull => mLastResult.IsSuccessfull;

        /// <inheritdoc />
        public void Select()
        {
            mControl.Select();
        }

        /// <inheritdoc />
        public void DeSelect()
        {
            mControl.DeSelect();
        }

        /// <summary>
        /// The item name serves both as the GameObject name and as the localization key. An empty
        /// icon path disables the icon instead of loading a sprite.
        /// </summary>
        private MetaSkillToggleView CreateView(UnityEngine.RectTransform parent)
        {
            var view = new MetaSkillToggleView();
            // Passing false keeps the local position, rotation and scale under the new parent
            // instead of preserving the world position.
            view.gameObject.transform.SetParent(parent, false);
            view.gameObject.name = ViewModel.ItemName;
            view.Text.Text = LocalizationManager.Translate(ViewModel.ItemName);
            if (string.IsNullOrEmpty(ViewModel.IconPath))
            {
                view.Icon.enabled = false;
            }
            else
            {
                view.Icon.enabled = true;
                view.Icon.sprite = mLocalResourceLoader.LoadResource<UnityEngine.Sprite>(ViewModel.IconPath);
            }
            return view;
        }

        public void SelectVisually()
        {
            mControl.SelectVisually();
        }



        /// <summary>
        /// The checks run in priority order: not affordable gives Inactive, then a logic failure
        /// gives InactiveHighlight, then success gives Normal. Anything left, affordable and
        /// passing logic but not successful, gives Selected. For example, LogicallyFailed yields
        /// InactiveHighlight and Successfull yields Normal. A missing view model yields magenta.
        /// </summary>
        private UnityEngine.Color GetColor()
        {
            if (ViewModel == null)
            {
                return UnityEngine.Color.magenta;
            }
            var state = SkillButtonState.Selected;
            if (!mLastResult.IsAffordable) state = SkillButtonState.Inactive;
            else if (mLastResult.LogicFailed) state = SkillButtonState.InactiveHighlight;
            else if (mLastResult.IsSuccessfull) state = SkillButtonState.Normal;

            return ViewModel.SkillDefinition.GetSkillButtonColor(state);
        }

        public void Update(SkillEvalResult result)
        {
            mLastResult = result;
            UpdateVisualState();
        }

        private void UpdateVisualState()
        {
            // Before Init or after Dispose there is no view to paint.
            if (View == null)
                return;
            UnityEngine.Color color = GetColor();
            View.Icon.color = color;
            View.Text.Color = color;
            View.Background.color = color;
        }


        private static bool IsInteractableGameObject(UnityEngine.GameObject gameObject)
        {
            var selectable = gameObject.GetComponent<UnityEngine.UI.Selectable>();
            return selectable != null && selectable.interactable;
        }
        /// <summary>
        /// Applies only to an interactable button. It evaluates the skill's base costs for the
        /// active entity using the skill's stored configuration value. If the costs are affordable,
        /// it shows that cost as the hovered skill's action cost.
        /// </summary>
        private void UpdateActionPointCostWithBaseSkillCost()
        {
            if (!IsInteractableGameObject(View.gameObject))
                return;
            int value = Definition.SkillConfigurationSelection.GetStoredConfig(Definition, mSelection.ActiveEntity.Entity);

            var costResult = mSelection.ActiveEntity.AreBaseCostsAndConditionsAffordable(Definition.Activity.Cost, Definition.Activity.Condition, Definition.Activity.Id, value, null, null);
            if (costResult.WasSuccessful)
            {
                UpdateApOfActiveSkill(costResult.ActionCost, true);
            }
        }
        /// <summary>
        /// Passing no cost with the hovered flag off returns the display to the active skill's
        /// cost.
        /// </summary>
        private void UpdateActionPointCostToActiveSkill()
        {
            UpdateApOfActiveSkill(null, false);
        }

        private void UpdateApOfActiveSkill(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs.ActionCost cost, bool isHoveredSkill)
        {
            // Entities whose visual entity is not a skill visual entity have no action cost
            // display and are skipped.
            var playerSkillEntity = mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity;
            if (playerSkillEntity != null)
            {
                playerSkillEntity.SkillsViewModel.UpdateCurrentSkillActionCost(cost, isHoveredSkill);
            }
        }

        internal void Init(UnityEngine.RectTransform parent, IToggleGroupHandler toggleGroupHandler)
        {
            View = CreateView(parent);
            mControl = new ToggleControl(toggleGroupHandler, View.UIEventHandlers, View.ToggleImages);
            mControl.OnSelected += OnSelect;
            // The handler reports changes for any control in the group, so only this skill's own
            // control triggers a repaint.
            toggleGroupHandler.OnValueChanged += (control, isSelected) =>
            {
                if (control == mControl)
                {
                    UpdateVisualState();
                }
            };
            mControl.OnDeselectedSelf += OnDeselectedSelf;
            mControl.OnMouseEnter += OnMouseOver;
            mControl.OnMouseExit += OnMouseExit;
            mControl.OnClick += OnClick;
            UpdateVisualState();

        }

        private void OnClick()
        {
            mCallbacks.OnClick(this);
        }

        private void OnMouseExit()
        {
            UpdateActionPointCostToActiveSkill();
            UpdateVisualState();
            mCallbacks.OnMouseExit(this);
        }

        private void OnMouseOver()
        {
            UpdateActionPointCostWithBaseSkillCost();
            UpdateVisualState();
            mCallbacks.OnMouseOver(this);
        }

        /// <summary>
        /// Deselecting its own toggle is reported to the callbacks through OnClickedSelf.
        /// </summary>
        private void OnDeselectedSelf()
        {
            mCallbacks.OnClickedSelf(this);
        }

        private void OnSelect()
        {
            mCallbacks.SetSkillInfo(this);
        }
    }

}
