/*
 * Lets a skill be confirmed in two steps. A mouse click that is not a drag enters the active
 * skill's skill mode, and a later confirm, from the skill mode or from ConfirmIfHoverd, executes
 * it. A MouseButtonController added to the mouse input feeds a drag controller that calls
 * OnTryEnterSkillMode, while SkillModus holds the pushed modes. Init must run before anything
 * touches the selection: it stores the selection, follows active-skill changes and registers this
 * object with the selection. Skills whose mode is Undefined skip skill mode and confirm at once.
 */
namespace RENSAREN.Client.UIController.BattleUI
{
    using System;
    using Dalvevio.Events;
    using Dalvevio.GameLogic.Framework;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
    using Selection;
    using Visualization;
    using Visualization.Agents;

    using UnityCommons.Input;
    using UnityCommons.Input.Mouse;
    using Core.Compatibility.Math;

    public class TwoWaySkillConfirmation : ITwoWaySkillConfirmation, IDisposable
    {
        private readonly MouseButtonDragController mModeInteractionConfirmDrag;
        private readonly SkillModus mSkillModus;
        private ISelection mSelection;

        public TwoWaySkillConfirmation(
            IInputManager inputManager,
            IInputController inputController,
            IGridPicker gridPicker,
            IEventSystem eventSystem)
        {
            const int CONFIRM_DRAG_THRESHOLD = 251;
            var dragTrigger = new MouseButtonController(inputManager, CONFIRM_DRAG_THRESHOLD);
            // The button is added to the shared mouse behaviour so its events reach the drag
            // controller built next.
            inputController.Mouse.MouseInputBehavior.AddButton(dragTrigger);

            mModeInteractionConfirmDrag = new MouseButtonDragController(
                inputController,
                dragTrigger,
                OnTryEnterSkillMode);

            mSkillModus = new SkillModus(inputController, gridPicker, inputManager);

        }

        public void Init(ISelection selection)
        {
            mSelection = selection;

            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged += OnActiveSkillChanged;

            mSelection.SetTwoWaySkillConfirmation(this);

            mSkillModus.Init(selection);
        }

        public void Dispose()
        {
            mModeInteractionConfirmDrag.Dispose();
            mSkillModus.Dispose();
        }

        /// <summary>
        /// A null skill is ignored. Otherwise its mode is pushed without selecting the skill or
        /// changing the target mode.
        /// </summary>
        public void SwitchToSkillModeOf(SkillDefinition skill)
        {
            if (skill != null)
            {
                var mode = skill.SkillMode;
                mSkillModus.Push(mode);
            }
        }

        public void Pop()
        {
           mSkillModus.Pop(true);
        }

        public bool IsSkillModusActive()
        {
            return mSkillModus.IsActive();
        }

        private bool IsActiveSkillAnEntityTargetSelection()
        {
            var skill = mSelection.ActiveEntity.ActiveSkill.Skill;
            // Requires an active skill, and throws InvalidCastException if its activity is not an
            // Activity<ActivityParameters>.
            var activity = (Activity<ActivityParameters>)skill.Activity;
            var selection = ActivityExtensions.FindTargetSelection(activity);
            return ActivityExtensions.IsSelectionTypeEntityBased(selection.SelectionType);
        }

        /// <summary>
        /// For entity-targeted skills, a click first moves the active target to the hovered entity,
        /// and only a click on the entity that is already the current target confirms. Other skills
        /// confirm at once.
        /// </summary>
        public void ConfirmIfHoverd()
        {
            if (IsActiveSkillAnEntityTargetSelection())
            {
                if (IsHoveringOverActiveTarget())
                {
                    Confirm();
                }
                else
                {
                    SetHoveredAsActiveTargetAndMoveCamera();
                }
            }
            else
            {
                Confirm();
            }
        }

        private bool IsHoveringOverActiveTarget()
        {
            // Compares the two visuals by reference. With nothing hovered and no current target,
            // both are null and this counts as hovering.
            return mSelection.HoveredEntity.VisualEntity == mSelection.CurrentTarget.VisualEntity;
        }

        private void SetHoveredAsActiveTargetAndMoveCamera()
        {
            var activeSkill = mSelection.ActiveEntity.ActiveSkill;
            var visualEntity = mSelection.HoveredEntity.VisualEntity;
            // Only entities in the active skill's SuccessfullTargets may become the target;
            // hovering anything else does nothing.
            var targetIsValid = visualEntity != null && activeSkill.SuccessfullTargets.ContainsKey(visualEntity);
            if (targetIsValid)
            {
                mSelection.SetActiveTargetAndMoveCamera(visualEntity);
            }
        }

        public void Confirm()
        {
            mSkillModus.Confirm();
        }

        private void OnActiveSkillChanged(object sender, EventArgs e)
        {
            // While a mode is active, a new active skill pushes that skill's mode and target mode.
            // While inactive, the change waits for the next click.
            if (mSkillModus.IsActive())
            {
                SwitchToCurrentSkillMode();
            }
        }

        // Initial mode switch
        private void OnTryEnterSkillMode(bool wasDrag)
        {
            // A release that ended a drag does not count as a click.
            if (wasDrag)
            {
                return;
            }

            if (mSkillModus.IsActive())
            {
                return;
            }

            var skill = TryGetSkillForEnteringSkillMode();
            if (skill == null)
            {
                return;
            }

            // CanBePushed is checked for the skill found here before EnterSkillModeOfActiveSkill
            // looks the skill up again.
            if (!mSkillModus.CanBePushed(skill.SkillMode))
            {
                return;
            }

            EnterSkillModeOfActiveSkill();
        }

        private SkillDefinition TryGetSkillForEnteringSkillMode()
        {
            var currentSkill = mSelection.ActiveEntity.ActiveSkill.Skill;
            if (currentSkill == null)
            {
                return null;
            }

            if (currentSkill.SkillMode == SkillMode.Undefined)
            {
                // Skills without a mode are confirmed straight away, and null tells callers not to
                // push a mode.
                Confirm();
                return null;
            }

            return currentSkill;
        }

        public void EnterSkillModeOfActiveSkill()
        {
            var skill = TryGetSkillForEnteringSkillMode();
            if (skill == null)
            {
                return;
            }

            EnterSkillMode(skill);
        }

        private void EnterSkillMode(SkillDefinition skill)
        {
            var executingEntity = mSelection.ActiveEntity.ActiveSkill.ExecutingEntity;
            // The skill is re-selected for its executing entity before the switch, with false
            // passed through unchanged.
            mSelection.SelectSkill(skill, executingEntity, false);
            SwitchToCurrentSkillMode();
        }

        public void EnterSkillMode(SkillMode mode)
        {
            mSkillModus.Push(mode);
        }

        // Subsequent mode switch
        private void SwitchToCurrentSkillMode()
        {
            var currentSkill = mSelection.ActiveEntity.ActiveSkill.Skill;
            if (currentSkill != null)
            {
                var mode = currentSkill.SkillMode;
                EnterSkillMode(mode);
                OverrideTargetModeFromSkill(currentSkill);
            }
        }
        
        private void OverrideTargetModeFromSkill(SkillDefinition currentSkill)
        {
            // After each push, the skill's own target mode replaces the selection's.
            Targets.SetTargetModeFromSkillTargetMode(currentSkill, mSelection);
        }
    }
}
