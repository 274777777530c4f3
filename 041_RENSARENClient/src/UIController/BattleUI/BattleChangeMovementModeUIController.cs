/*
 * Drives a single button that switches the active entity's movement mode. The button's icon and
 * tooltip come from the movement-mode skill's configuration opposite the stored one, worked out by
 * GetSkillConfiguration. Active-skill changes also hide the button when the prone skill becomes
 * active and show it again when the movement-mode skill does. Clicks and the bound input glyph go
 * to ToggleMovementMode, which asks the selection to cycle the mode. Event subscriptions and the
 * glyph binding made in the constructor are released in Dispose.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UIController.Controls;
using RENSAREN.Client.UIController.Skillbar;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using System;
using UnityEngine;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;

namespace RENSAREN.Client.UIController.BattleUI
{
	public class BattleChangeMovementModeUIController : AnUIController
    {
	    /// <summary>
	    /// Skill and configuration ids are compared against the static game data, and the last
	    /// constant is the input action for the glyph.
	    /// </summary>
	    private const int ProneSkillId = 35;
	    private const int MovementModeSkillId = 22;
	    private const int SneakConfigurationId = 1442002;
	    private const int RunConfigurationId = 1442003;
	    private const int ToggleMovementModeInputAction = 233;

	    private readonly ISelection mSelection;
	    private readonly IDisposable mGlyphBinding;
	    
		private readonly ButtonControl mButton;

        private readonly UIElementViewModel mWalkModel;
        private readonly UIElementViewModel mRunModel;
	    private readonly IInputManager mInputManager;

	    /// <summary>
	    /// Set by OnActiveSkillChanged and combined into every Show call through ShouldShow.
	    /// </summary>
	    private bool mHideBecauseProned;
		private Color mColorNormal;
	    private Color mColorRun;

		public BattleChangeMovementModeUIController(Transform parent, ISelection selection, IInputManager inputManager)
            : base(null)
        {
            var view = new SkillGroupView();
            view.gameObject.transform.SetParent(parent, false);
            mGameObject = view.gameObject;
            var skillBar = mGameObject.transform;
            
            // UpdateIcon uses mWalkModel for the sneak configuration and mRunModel for the run
            // configuration.
            mWalkModel = new UIElementViewModel("", "", "UI/Textures/Skills/Icon_Run_01");
            mRunModel = new UIElementViewModel("", "", "UI/Textures/Skills/Icon_Walk_01");
            
            // The button starts with mWalkModel's icon until Setup or a skill change picks the
            // real one.
            mButton = new ButtonControl(mWalkModel, skillBar);
            mButton.OnClick += ToggleMovementMode;

            mSelection = selection;
            mInputManager = inputManager;

            // Both subscriptions are removed in Dispose.
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged += OnActiveSkillChanged;

            mColorNormal = ColorManager.Get(ColorManager.Scheme.MovementOutlineNormal);
            mColorRun = ColorManager.Get(ColorManager.Scheme.MovementOutlineRunIcon);
            
            // The glyph is anchored to the button's left side; the returned binding is disposed in
            // Dispose.
            mGlyphBinding = mInputManager.Glyphs.Bind(UIExtensions.CreateDefaultButtonGlyph(ToggleMovementModeInputAction, mButton.View.Anchor_Left));
        }

		private bool ShouldShow()
	    {
		    return !mHideBecauseProned;
	    }

	    public override void Show(bool active)
        {
	        // The base receives the raw request, while the view and button also respect the prone
	        // flag.
	        base.Show(active);

	        ShowInternal(active && ShouldShow());
        }

		private void ShowInternal(bool show)
		{
			SetGameObjectActive(show);
			mButton.SetVisible(show);
		}

		/// <summary>
		/// Tooltip hover handling is wired only once Init has been called.
		/// </summary>
		public void Init(SkillbarUIController skillbar)
		{
			mButton.OnMouseEnter += ShowToolTip;
			mButton.OnMouseExit += HideToolTip;
		}

		private void OnActiveSkillChanged(object sender, EventArgs e)
		{
		    var activeSkill = sender as IActiveSkill;

            if (activeSkill != null)
	        {
                // Only these two skill ids change the prone flag; any other active skill leaves it
                // as it was.
                if (activeSkill.Skill?.Id == ProneSkillId)
                {
                    mHideBecauseProned = true;
                    Show(false);
                }

                if (activeSkill.Skill?.Id == MovementModeSkillId)
                {
                    mHideBecauseProned = false;
                    Show(true);
                }
            }

            // With no active entity the icon and tooltip keep their current state.
            if (mSelection.ActiveEntity.Entity == null)
            {
                return;
            }

            // The configuration used here is the toggled one, so the icon and tooltip describe the
            // mode the button switches to.
            var skillConfig = GetSkillConfiguration();

            UpdateMovementMode(skillConfig.Id);
            SetToolTip(skillConfig);
		}

        private SkillConfiguration GetSkillConfiguration()
        {
            var skill = mSelection.StaticData.GameData.Skills[MovementModeSkillId];
            // The stored index is resolved per entity and used directly as an index into
            // Configurations.
            var storedIndex = skill.SkillConfigurationSelection.GetStoredConfig(null, mSelection.ActiveEntity.Entity);
            var current = skill.Configurations[storedIndex];
            return GetToggledSkillConfiguration(current);
        }

        private SkillDefinition GetSkill()
        {
            return mSelection.StaticData.GameData.Skills[MovementModeSkillId];
        }

        private string GetSkillDescription()
        {
            return GetSkill().Description.Resolve();
        }

        private SkillConfiguration GetToggledSkillConfiguration(SkillConfiguration current)
        {
            var skill = mSelection.StaticData.GameData.Skills[MovementModeSkillId];
            // If the current configuration sits at index 0, index 1 is picked; any other position,
            // including not found (-1), gives 0. For example, a current configuration at index 1
            // yields index 0.
            var index = skill.Configurations.FindIndex(p => p.Id == current.Id) == 0 ? 1 : 0;
            return skill.Configurations[index];
        }
        
        private void ShowToolTip()
        {
            if (mSelection.ActiveEntity.Entity == null)
            {
                HideToolTip();
                return;
            }

            var config = GetSkillConfiguration();
            SetToolTip(config);
            mButton.View.ToolTip.gameObject.SetActive(true);
        }

        private void HideToolTip()
        {
            mButton.View.ToolTip.gameObject.SetActive(false);
        }

        private void SetToolTip(SkillConfiguration skillConfig)
        {
            string tooltip;

            // Only the sneak and run ids have tooltip texts; any other id clears the tooltip.
            switch (skillConfig.Id)
            {
                case SneakConfigurationId:
                    tooltip = LocalizationManager.Translate("MovementMode.Sneak.ButtonName");
                    break;
                case RunConfigurationId:
                    tooltip = LocalizationManager.Translate("MovementMode.Run.ButtonName");
                    break;
                default:
                    tooltip = string.Empty;
                    break;
            }

            mButton.SetToolTip(tooltip);
        }

        public override void Setup()
		{
			base.Setup();

			// Icon initialisation only runs when the active visual entity is an IVisualEntity.
			if (mSelection.ActiveEntity.VisualEntity is IVisualEntity)
			{
				InitMovementMode();
			}
		}

		private void UpdateMovementMode(int movementMode)
		{
			if (mSelection.ActiveEntity.Entity == null)
			{
				return;
			}

			UpdateIcon(movementMode);
		}

		private void UpdateIcon(int movementMode)
		{
			// Ids other than sneak and run leave the icon unchanged.
			switch (movementMode)
			{
				case SneakConfigurationId:
				    mButton.SetFromViewModel(mWalkModel);
				    break;
				case RunConfigurationId:
				    mButton.SetFromViewModel(mRunModel);
				    break;
			}
		}

		public void ToggleMovementMode()
		{
			// Clicks are ignored while the selection is busy or has no active entity.
			if (mSelection.IsBusy.Value)
			{
				return;
			}

			if (mSelection.ActiveEntity.Entity == null)
			{
				return;
			}

			mSelection.CycleMovementMode();
		}

		private void InitMovementMode()
		{
			if (mSelection.ActiveEntity.Entity == null)
			{
				return;
			}

			var config = GetSkillConfiguration();
			UpdateIcon(config.Id);
		}
		
		private void OnActiveEntityChanged(object sender, EventArgs e)
		{
			// Entity changes re-run Setup so the icon matches the new entity; a change to no
			// entity is ignored.
			if (mSelection.ActiveEntity.Entity != null)
			{
				Setup();
			}
		}

		public override void Dispose()
		{
			mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
			mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged -= OnActiveSkillChanged;

			mGlyphBinding.Dispose();
			mButton.Dispose();

			base.Dispose();
		}
	}
}
