/*
 * Drives the world-map panel where a rebel squad picks a support skill and then a target location.
 * While the panel is open, it listens for the view model's action start and end events and presses
 * the end-rebels button once the player entity has no movement left. Opening the panel shows the
 * skill prompt and gamepad-selects the first skill. UpdateSelection then switches between the
 * skill prompt with the end button and the location prompt without it, depending on whether a
 * skill is active. Closing the panel removes the pushed input maps and hides the simulated cursor.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.Tooltip;
using RENSAREN.Client.UIController.WorldMapUI.RestingSkills;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;

namespace RENSAREN.Client.UIController.WorldMapUI.RebelSkills
{
    public class RebelSkillUiController : WorldMapUI.RestingSkills.AnWorldMapSkillUiController
    {
        /// <summary>
        /// Status id that CheckForAutoEndTurn reads on the player entity.
        /// </summary>
        private const int RemainingMovementStatusId = 458754;

        private readonly EndWorldMapRebelsButtonUIController mEndRebelMenu;
        private readonly Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity mPlayerEntity;
        private bool mIsOpen;
        private readonly WorldMapUIView mWorldMapUIView;

        public RebelSkillUiController(WorldMapUIView.MetaSkillPanelView skillsView, IInputManager inputManager, AnInventoryUIScene inventoryUiScene, IWorldMapViewModel worldMapViewModel, IGlyphBarUiController glyphBarUiController, TooltipUiController tooltipUiController, EndWorldMapRebelsButtonUIController endRebelMenu, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity playerEntity, WorldMapUIView worldMapUIView) : base(skillsView, inputManager, inventoryUiScene, worldMapViewModel, glyphBarUiController, tooltipUiController)
        {
            mEndRebelMenu = endRebelMenu;
            mPlayerEntity = playerEntity;
            mWorldMapUIView = worldMapUIView;
            this.mWorldMapViewModel.OnActionStartEvent += OnActionStart;
            mWorldMapViewModel.OnActionEndEvent += OnActionEnd;
            mIsOpen = false;
        }

        private void OnActionEnd()
        {
            if (mIsOpen)
            {
                CheckForAutoEndTurn();
            }
        }

        private void OnActionStart()
        {
            if (mIsOpen)
            {
                CheckForAutoEndTurn();
            }
        }

        public override void OnClickedSelf(WorldMapSkill skill)
        {
            base.OnClickedSelf(skill);
            mTooltipUiController.Show(true);
        }

        private void CheckForAutoEndTurn()
        {
            // The float status is truncated before the comparison, so a remaining value of 0.5
            // counts as 0 and ends the turn. An entity without the status defaults to 0 and also
            // ends it.
            if ((int)mPlayerEntity.GetStatusValueOrDefault(RemainingMovementStatusId, 0f) == 0)
            {
                mEndRebelMenu.TriggerEndButton();
            }
        }

        /// <summary>
        /// Acts only when the current skill can be executed. It switches input to rebel skill
        /// execution, selects the skill's definition for targeting, and shows the simulated cursor
        /// only if the last input came from a joystick.
        /// </summary>
        public void SelectRebelSkill()
        {
            if (CanCurrentSkillBeExecuted())
            {
                PushInputMap(new KeyValuePair<InputType, InputMap[]>(InputType.All,
                    new[] { WorldMapInputMaps.RebelSkillExecution}));
                mSelection.SelectSkill(mCurrentSkill?.Definition, null, false);
                mInputManager.SetSimulatedCursorVisible(mInputManager.LastControllerWasJoystick());
            }
        }

        /// <summary>
        /// Hides the simulated cursor before the base class removes the maps, so the cursor made
        /// visible by SelectRebelSkill or Execute goes away together with the maps.
        /// </summary>
        public override void RemoveAllInputMaps()
        {
            mInputManager.SetSimulatedCursorVisible(false);
            base.RemoveAllInputMaps();
        }

        /// <summary>
        /// Restricts the panel to active entities that carry a rebel squad component, in addition
        /// to the base checks.
        /// </summary>
        protected override bool IsApplicableActiveEntity()
        {
            return base.IsApplicableActiveEntity() && mSelection.ActiveEntity.Entity.HasComponent<WorldMapRebelSquadComponent>();
        }

        /// <summary>
        /// When the base execution fails, the execution input map is pushed again and the cursor
        /// visibility is restored. The method returns true in both cases.
        /// </summary>
        protected override bool Execute(WorldMapSkill skill)
        {
            if (!base.Execute(skill))
            {
                PushInputMap(new KeyValuePair<InputType, InputMap[]>(InputType.All,
                    new[] { WorldMapInputMaps.RebelSkillExecution}));
                mInputManager.SetSimulatedCursorVisible(mInputManager.LastControllerWasJoystick());
            }
            return true;
        }

        /// <summary>
        /// mIsOpen is set first, so the action handlers and UpdateSelection see the new state. The
        /// tooltip stays up only when opening with a skill already active. The rebel title is
        /// hidden on both opening and closing, and only UpdateSelection shows it.
        /// </summary>
        public override void Show(bool active)
        {
            mIsOpen = active;
            base.Show(active);
            if (active && mSelection.ActiveEntity.ActiveSkill.Skill != null)
            {
                mTooltipUiController.Show(true);
            }
            else
            {
                mTooltipUiController.Show(false);
                mWorldMapUIView.RebelTitleText.gameObject.SetActive(false);
            }
            if (!active)
            {
                RemoveAllInputMaps();
            }
            else
            {
                mWorldMapUIView.RebelTitleText.gameObject.SetActive(false);
                mSkillsView.Title.Text = LocalizationManager.Translate("RebelMenu.SelectSupportSkill");
                GamepadSelectFirstSkill();
            }
        }
        public override void Dispose()
        {
            mWorldMapViewModel.OnActionStartEvent -= OnActionStart;
            mWorldMapViewModel.OnActionEndEvent -= OnActionEnd;
            base.Dispose();
        }

        public override void Setup()
        {
            base.Setup();
            BindingRepository.Initialize();
        }

        /// <summary>
        /// Does nothing while the panel is closed or there is no active entity. With no active
        /// skill, it clears mCurrentSkill and focuses the first skill, or makes the toggle group
        /// inaccessible when GamepadSelectFirstSkill reports no selection, then shows the skill
        /// prompt and the end button. With a skill active, it shows the location prompt and hides
        /// the end button and the tooltip.
        /// </summary>
        public override void UpdateSelection()
        {
            if (!mIsOpen || ReferenceEquals(mSelection.ActiveEntity?.Entity, null))
            {
                return;
            }

            if (mSelection.ActiveEntity.ActiveSkill.Skill == null)
            {
                mCurrentSkill = null;
                if (!GamepadSelectFirstSkill())
                {
                    GamepadMakeToggleGroupInaccessive();
                }
                if (mIsOpen)
                {
                    mWorldMapUIView.RebelTitleText.gameObject.SetActive(false);
                    mSkillsView.Title.Text = LocalizationManager.Translate("RebelMenu.SelectSupportSkill");
                    mEndRebelMenu.Show(true);
                }
            }
            else
            {
                if (mIsOpen)
                {
                    mWorldMapUIView.RebelTitleText.TextMeshProUGUIAccess.Text = LocalizationManager.Translate("RebelMenu.SelectLocation");
                    mSkillsView.Title.Text = "";
                    mWorldMapUIView.RebelTitleText.gameObject.SetActive(true);
                    mEndRebelMenu.Show(false);
                    mTooltipUiController.Show(false);
                }
            }
        }
    }
}
