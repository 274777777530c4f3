/*
 * Fills and hides the target skill cost panel while the player aims an area or position skill.
 * Update reads the active skill's last mouse-position evaluation. When that evaluation lies on the
 * grid, succeeded and has a valid target, Update writes the chance for success, the bonus and
 * malus lines, the action or rage cost, the skill name and the bullet bar; otherwise it hides the
 * inner groups. Refreshes come from selection events subscribed in the constructor and removed in
 * Dispose, and from observable bindings that Bind rebuilds whenever the active entity changes.
 * UpdateActive separately shows or hides the whole panel, based on the busy flag and on whether
 * the active team is player-controlled.
 */
using System;
using System.Linq;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.ViewModels;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.RENSAREN.ServerClientCommons;
using RENSAREN.Client.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class BattleTargetInfoUIController : AnUIController
    {
        /// <summary>
        /// Status value id looked up on the executing entity; the bullet bar is only drawn when the
        /// entity has this status value.
        /// </summary>
        private const int AmmoStatusValueId = 262244;

        /// <summary>
        /// Created in the constructor and destroyed in Dispose alongside the panel.
        /// </summary>
        private readonly GameObject mCellObject;
        private readonly IRuntimeGrid mRuntimeGrid;
        private readonly ISelection mSelection;
        private readonly TargetSkillCostPanelView mTargetSkillCostPanel;
        /// <summary>
        /// When this is true and the active entity's visual is an IVisualEntity, the
        /// chance-for-success percentage is suppressed.
        /// </summary>
        private readonly IObservableValue<bool> mIsTargetZoneControllerVisible;
        private readonly IBattleViewModel mBattleViewModel;

        public BattleTargetInfoUIController(TargetSkillCostPanelView targetSkillCostPanel, 
                                            IRuntimeGrid runtimeGrid, 
                                            ISelection selection,
                                            IObservableValue<bool> isTargetZoneControllerVisible,
                                            IBattleViewModel battleViewModel)
            : base(targetSkillCostPanel.gameObject)
        {
            mBattleViewModel = battleViewModel;
            mTargetSkillCostPanel = targetSkillCostPanel;
            mRuntimeGrid = runtimeGrid;
            mSelection = selection;
            mCellObject = new GameObject("GridCell");
            mIsTargetZoneControllerVisible = isTargetZoneControllerVisible;
            // The inner groups start hidden until an Update finds a usable evaluation.
            SetInvisible();
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged += Update;
            mSelection.ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged += Update;
            mSelection.CurrentTarget.OnTargetChanged += Update;
            mSelection.CurrentTarget.OnTargetResultChanged += Update;
            // A change of active entity rebuilds the bindings instead of only refreshing the
            // panel.
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
            mSelection.ActiveTeam.OnActiveTeamChanged += OnActiveTeamChanged;
            Bind();
        }

        private void OnActiveTeamChanged(object sender, EventArgs e)
        {
            UpdateActive();
        }

        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            Bind();
        }

        /// <summary>
        /// Clear runs first, so rebinding after an entity change replaces the earlier handlers
        /// instead of stacking them. Initialize runs after all four are registered.
        /// </summary>
        private void Bind()
        {
            BindingRepository.Clear();
            // A change to the busy flag only affects whether the panel is shown, not its content.
            BindingRepository.Bind(mSelection.IsBusy, value => UpdateActive());
            BindingRepository.Bind(mIsTargetZoneControllerVisible, b=>Update());
            BindingRepository.Bind(mSelection.SkillMode, OnSkillModeChanged);
            BindingRepository.Bind(mBattleViewModel.IsHoveringOverEntity,OnHoveringOverEntity);
            BindingRepository.Initialize();
        }

        private void OnHoveringOverEntity(bool isHovering)
        {
            Update();
        }

        private void OnSkillModeChanged(SkillMode skillMode)
        {
                Update();
        }

        /// <summary>
        /// Example: while the selection is busy, or during a team not controlled by the player, the
        /// panel object is deactivated and the chance text is emptied.
        /// </summary>
        private void UpdateActive()
        {
            bool active = !mSelection.IsBusy.Value
                          && mSelection.ActiveTeam.IsControlledByPlayer;
            if (!active)
                mTargetSkillCostPanel.TextChanceForSuccess.Text = "";
            SetActive(active);
        }

        /// <summary>
        /// Toggles the whole panel object, whereas SetInvisible hides only its inner groups.
        /// </summary>
        private void SetActive(bool active)
        {
            mTargetSkillCostPanel.gameObject.SetActive(active);
        }

        private void Update(object sender, EventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Returns early while the controller is not interactable. The setters run in order, and
        /// the flag returned by SetChanceForSuccessText decides in SetPanelVisibility whether the
        /// chance transform is shown.
        /// </summary>
        private void Update()
        {
            if (!IsInteractable)
                return;
            var activeEntity = mSelection.ActiveEntity;
            var lastMousePositionEvaluatorResult = activeEntity.ActiveSkill.LastMousePositionEvaluatorResult;
            if (activeEntity.ActiveSkill != null
                && ((activeEntity.ActiveSkill.IsAoESkill)||(activeEntity.ActiveSkill.IsPositionSkill)))
            {
                // The conditions short-circuit in order, so grid, success and target checks only
                // run on a non-null evaluation.
                if (lastMousePositionEvaluatorResult != null
                    && mRuntimeGrid.IsPositionOnGrid(lastMousePositionEvaluatorResult.TargetPosition)
                    && SkillWasSuccessful()
                    && IsValidTarget())
                {
                    bool showChanceForSuccess = SetChanceForSuccessText(lastMousePositionEvaluatorResult);
                    SetModifierText(lastMousePositionEvaluatorResult);
                    SetActionPoints(activeEntity, lastMousePositionEvaluatorResult);
                    SetSkillName();
                    UpdateBulletBar(lastMousePositionEvaluatorResult);
                    mTargetSkillCostPanel.SkillGroup.gameObject.SetActive(true);
                    SetPanelVisibility(lastMousePositionEvaluatorResult, showChanceForSuccess);
                }
                else
                    SetInvisible();
            }
            else
                SetInvisible();
        }

        private bool SkillWasSuccessful()
        {
            var lastEvaluatorResult = mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;
            return lastEvaluatorResult != null && lastEvaluatorResult.SkillWasSuccessful;
        }

        /// <summary>
        /// A target counts as valid when there is no skill definition, when the skill mode needs no
        /// targets, or when the hovered target exists and the selection holds successful results
        /// for it.
        /// </summary>
        private bool IsValidTarget()
        {
            var activeSkill = mSelection.ActiveEntity.ActiveSkill;
            var skillNeedsTargets = SkillModus.SkillModeRequiresTargets(activeSkill.Skill.SkillMode);
            var target = activeSkill.LastMousePositionEvaluatorResult.Target;

            return activeSkill.Skill == null || !skillNeedsTargets || (target != null && mSelection.Targets.HasSuccessfullTargetResults(target));
        }

        private void SetPanelVisibility(ActivityEvaluationResult lastMousePositionEvaluatorResult, bool showChanceForSuccess)
        {
            mTargetSkillCostPanel.ChanceForSuccessTransform.gameObject.SetActive(showChanceForSuccess);
            // The modifier group is shown when any bonus or malus text exists, or when a chance
            // value exists at all. A chance of zero therefore hides the percentage but can still
            // show this group.
            bool showModifier = lastMousePositionEvaluatorResult.ChanceToHitBoni.Text.Count > 0 ||
                                lastMousePositionEvaluatorResult.ChanceToHitMali.Text.Count > 0 ||
                                lastMousePositionEvaluatorResult.SourceWorkspace.ChanceForSuccess.HasValue;
            mTargetSkillCostPanel.ModifierGroup.gameObject.SetActive(showModifier);
        }

        private void SetModifierText(ActivityEvaluationResult lastMousePositionEvaluatorResult)
        {           
            // Bonus lines come first, then malus lines, in one string.
            string modifierText=string.Empty;
            modifierText = AddDetailText(lastMousePositionEvaluatorResult.ChanceToHitBoni, modifierText);
            modifierText = AddDetailText(lastMousePositionEvaluatorResult.ChanceToHitMali, modifierText);
            mTargetSkillCostPanel.TextModifier.Text = modifierText;
        }

        /// <summary>
        /// Returns true only when a percentage was written; otherwise the text is emptied.
        /// </summary>
        private bool SetChanceForSuccessText(ActivityEvaluationResult lastMousePositionEvaluatorResult)
        {
            var visualEntity = mSelection.ActiveEntity.VisualEntity;
            bool hidePanel = false;
            var realVisualEntity = visualEntity as IVisualEntity;
            if (realVisualEntity != null)
            {
                hidePanel = mIsTargetZoneControllerVisible.Value;
            }

            var chanceForSuccess = lastMousePositionEvaluatorResult.SourceWorkspace.ChanceForSuccess;
            string text = string.Empty;
            bool showChanceForSuccess = false;
            if (chanceForSuccess.HasValue  && chanceForSuccess.Value > 0 && !hidePanel)
            {
                // The chance is a fraction scaled by 100 and padded to at least two digits. For
                // example, 0.75 gives "75%" and 0.05 gives "05%", each followed by a newline.
                text += string.Format("{0:##00}%\n", chanceForSuccess*100);
                showChanceForSuccess = true;
            }
            mTargetSkillCostPanel.TextChanceForSuccess.Text = text;
            return showChanceForSuccess;
        }

        private void SetActionPoints(IActiveEntity activeEntity, ActivityEvaluationResult lastMousePositionEvaluatorResult)
        {
            // In promising-attack mode the cost text is blank, and SetSkillName shows "Attack"
            // instead of the skill's name.
            if (mSelection.IsPromisingAttackMode())
            {
                mTargetSkillCostPanel.TextActionPoints.Text = "";
            }
            else if (lastMousePositionEvaluatorResult.ActivityCost.RageActions != 0)
            {
                // A non-zero rage cost takes precedence over standard actions. For example,
                // RageActions 2 shows "2" followed by the translated Misc.RP label.
                mTargetSkillCostPanel.TextActionPoints.Text = string.Format("{0} {1}\n", lastMousePositionEvaluatorResult.ActivityCost.RageActions, LocalizationManager.Translate("Misc.RP"));
            }
            else
            {
                mTargetSkillCostPanel.TextActionPoints.Text = string.Format("{0} {1}\n", lastMousePositionEvaluatorResult.ActivityCost.StandardActions, LocalizationManager.Translate("Misc.AP"));
            }
        }

        private void SetSkillName()
        {
            if (mSelection.IsPromisingAttackMode())
            {
                mTargetSkillCostPanel.TextSkillName.Text = "Attack";
            }
            else
            {
                mTargetSkillCostPanel.TextSkillName.Text = string.Format("{0}", LocalizationManager.Translate(mSelection.ActiveEntity.ActiveSkill.Name));
            }
        }

        /// <summary>
        /// Each text of the component becomes one colored line prefixed "+ " or "- " according to
        /// IsBonus. A newline is added only when the accumulated string is already non-empty, so
        /// the first line has none. For example, starting from empty with one bonus text "Cover"
        /// gives "&lt;color=HEX&gt;+ Cover&lt;/color&gt;".
        /// </summary>
        private string AddDetailText(ModificationTextComponent component, string modifierText)
        {
            foreach (var text in component.Text)
            {
                if (modifierText.Length > 0)
                {
                    modifierText += "\n";
                }
                var color = component.IsBonus ? ColorManager.Scheme.CTHBonus : ColorManager.Scheme.CTHMalus;
                string hexColor = ColorManager.GetHexColor(color);
                modifierText += "<color=" + hexColor + ">";
                modifierText += component.IsBonus ? "+ " : "- ";
                modifierText += text;
                modifierText += "</color>";
            }
            return modifierText;
        }

        private SkillConfiguration GetCurrentSkillConfiguration()
        {
            SkillConfiguration result = null;
            var entity = mSelection.ActiveEntity.Entity;
            var skillDef = mSelection.ActiveEntity.ActiveSkill.Skill;

            if (skillDef == null || entity == null)
                return null;

            // always show skill configuration stored in skill definition - entity does not count on AdjactedWeaponState changes during preview of targeting
            int config = skillDef.SkillConfigurationSelection.GetStoredConfig(skillDef, entity);
            // A negative or out-of-range stored index yields null, which makes UpdateBulletBar
            // stop.
            if (config >= 0 && config < skillDef.Configurations.Count)
            {
                result = skillDef.Configurations[config];
            }
            return result;
        }

        /// <summary>
        /// Hides the configuration group first, then returns false when the executing entity is
        /// missing, lacks the ammo status value or has no current configuration. Otherwise it sets
        /// the bullet images and returns true.
        /// </summary>
        private bool UpdateBulletBar(ActivityEvaluationResult lastResult)
        {
            mTargetSkillCostPanel.SkillConfigurationGroup.gameObject.SetActive(false);

            if (lastResult.ExecutingEntity == null || !lastResult.ExecutingEntity.HasStatusValue(AmmoStatusValueId))
                return false;

            if (GetCurrentSkillConfiguration() == null)
                return false;


            // Inactive images are included, and sorting by sibling index makes list position match
            // on-screen order.
            var bullets = mTargetSkillCostPanel.SkillConfigurationGroup.gameObject.GetComponentsInChildren<Image>(true).ToList();
            bullets.Sort(
                (a, b) =>
                a.transform.GetSiblingIndex()
                    .CompareTo(b.transform.GetSiblingIndex()));

            var iterations = lastResult.SourceWorkspace.Iterations;
            for (var i = 0; i < bullets.Count; i++)
            {
                var bullet = bullets[i];
                // The first Iterations bullets are enabled. For example, with 3 iterations and 5
                // images, indices 0 to 2 are active and 3 to 4 inactive.
                var bulletEnabled = i + 1 <= iterations;
                bullet.gameObject.SetActive(bulletEnabled);
            }

            // Rebuilds the group's layout at once, so the changed set of active children is laid
            // out immediately rather than on a later layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(
                mTargetSkillCostPanel.SkillConfigurationGroup.gameObject.GetComponent<RectTransform>());
            return true;
        }

        /// <summary>
        /// Hides the inner groups only; the panel object and its text fields are left as they are.
        /// </summary>
        private void SetInvisible()
        {
            mTargetSkillCostPanel.SkillGroup.gameObject.SetActive(false);
            mTargetSkillCostPanel.ModifierGroup.gameObject.SetActive(false);
            mTargetSkillCostPanel.SkillConfigurationGroup.gameObject.SetActive(false);
        }

        /// <summary>
        /// Unsubscribes exactly the six handlers added in the constructor, then destroys the panel
        /// and the grid cell object before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged -= Update;
            mSelection.ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged -= Update;
            mSelection.CurrentTarget.OnTargetChanged -= Update;
            mSelection.CurrentTarget.OnTargetResultChanged -= Update;
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
            mSelection.ActiveTeam.OnActiveTeamChanged -= OnActiveTeamChanged;
            UnityEngine.Object.Destroy(mTargetSkillCostPanel.gameObject);
            UnityEngine.Object.Destroy(mCellObject);
            base.Dispose();
        }
    }
}
