/*
 * Fills per-zone hit chance and armor values into the active entity's target zones view model.
 * This happens when the selected skill configuration uses target zones and the hovered target has
 * hit areas. Initialize subscribes to the selection's target result changes, each of which reruns
 * Highlight with the last mouse-position evaluation, and Dispose removes that subscription, so
 * Initialize must run first. For each hit area, in ascending Order, Highlight dry-runs the skill
 * against that area to get a chance and sums armor from the equipment covering it, then writes
 * both into a reused or newly created zone view model.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.ViewModels;
using System.Linq;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    /// <summary>
    /// Highlights target hit zones and shows visualization for percentage of damage reduction if
    /// the player aims at target (entity) at specific target hit zone.
    /// </summary>
    public class TargetHitZoneHighlighter : IEntityHighlighter
    {
        private readonly IActiveEntity mActiveEntity;
        private readonly IGameworldInstance mGameworldInstance;

        /// <summary>
        /// Target from the previous Highlight. A change of target wipes the zone entries first, so
        /// zones from the old target do not remain.
        /// </summary>
        private Entity mLastTarget;

        private ISelection mSelection;

        public TargetHitZoneHighlighter(IActiveEntity          activeEntity,
                                        IGameworldInstance     gameworldInstance) {
            mActiveEntity      = activeEntity;
            mGameworldInstance = gameworldInstance;
        }

        public void Highlight(IGenericVisualEntity      genericVisualEntity,
                              ActivityEvaluationResult  activityEvaluationResult) {

            // Suppression or a missing entity clears and disables the zones. A target mismatch
            // below instead returns and leaves the existing zones untouched.
            if (SuppressHighlighting(activityEvaluationResult) || genericVisualEntity == null)
            {
                Clear();
                return;
            }

            // Get the target of the activity evaluation result.
            // Since the target is a generic visual entity, it might not be the one we want
            Entity target = genericVisualEntity.Entity;
            if (activityEvaluationResult.Target != target) return;

            // The zones view model belongs to the active entity's visual entity, not the hovered
            // target's; if the cast fails, everything is cleared.
            IVisualEntity targetVisualEntity = mActiveEntity.VisualEntity as IVisualEntity;
            if (targetVisualEntity != null)
            {
                if (target != mLastTarget)
                {
                    // This removes all items no matter they are direct hit or area of effect.
                    targetVisualEntity.TargetZonesViewModel.SetTargetAreaHitChances(new Dictionary<TargetHitAreaComponent, ITargetZoneViewModel>());
                }
                mLastTarget = target;

                IActiveSkill activeSkill = mActiveEntity.ActiveSkill;

                foreach (var hitArea in target.GetComponents<TargetHitAreaComponent>().OrderBy(c => c.Order))
                {
                    // The configuration context is fetched once per hit area, always with the same
                    // skill id and configuration index.
                    var skillConfigContext = mGameworldInstance.SkillSystem.GetSkillConfigurationActivityContext(
                        activeSkill.Skill.Id, activeSkill.SkillConfigurationIndex);

                    // The hit area's id is the last argument, so each zone gets its own dry-run
                    // result against the target's grid position.
                    var result = mGameworldInstance.ActivityDryRunner.DryRunActivity(
                        activeSkill.Skill.Id,
                        skillConfigContext,
                        mActiveEntity.Entity,
                        target.GetAgentGridPosition(),
                        target,
                        mActiveEntity.ActiveSkill.ExecutingEntity,
                        hitArea.Id);

                    // The chance stays 0 when the dry run's source workspace has no chance value.
                    float chance = 0;
                    float armor = 0;
                    List<Entity> armorEntities = mGameworldInstance.MetaSystemsContext.EquipmentSystem.GetArmorForTargetArea(target, hitArea.Id);
                    foreach (var armorEntity in armorEntities)
                    {
                        StatusValueContainer statusValues = armorEntity.GetComponent<StatusValueContainer>();
                        float armorValue = statusValues.GetByIdOrReturnDefault(262254, 0f);
                        // Each armor piece adds the product of two of its status values, rounded
                        // up, with missing values counting as 0. For example, 2.5 times 3 is 7.5,
                        // which adds 8.
                        armor += (float)Math.Ceiling((statusValues.GetByIdOrReturnDefault(262345, 0f) * armorValue));
                    }

                    if (result.SourceWorkspace.ChanceForSuccess.HasValue)
                    {
                        chance = result.SourceWorkspace.ChanceForSuccess.Value;
                    }

                    ITargetZoneViewModel targetZoneViewModel;
                    // A zone view model is created and registered the first time a hit area is
                    // seen, then updated in place on later calls.
                    if (!targetVisualEntity.TargetZonesViewModel.TryGetTargetZones(hitArea, out targetZoneViewModel))
                    {
                        targetZoneViewModel = new TargetZoneViewModel();
                        targetVisualEntity.TargetZonesViewModel.AddTargetZone(hitArea, targetZoneViewModel);
                    }

                    targetZoneViewModel.SetValues(chance, armor);
                }
                // Zones are enabled only after every hit area has received its values.
                targetVisualEntity.TargetZonesViewModel.SetTargetZonesEnabled(true);
            }
            else
            {
                Clear();
            }

        }

        private bool SuppressHighlighting(ActivityEvaluationResult activityEvaluationResult)
        {
            // The conditions are evaluated left to right, so the target checks run only after the
            // result is known to be non-null and successful. The configuration check indexes the
            // active skill's configurations with its current configuration index.
            return activityEvaluationResult == null ||
                !activityEvaluationResult.SkillWasSuccessful ||
                activityEvaluationResult.Target == null ||
                !mActiveEntity.ActiveSkill.Skill.Configurations[mActiveEntity.ActiveSkill.SkillConfigurationIndex].UseTargetZones ||
                !activityEvaluationResult.Target.HasComponent<TargetHitAreaComponent>();
        }

        public void Clear() {
            IVisualEntity targetVisualEntity = mActiveEntity.VisualEntity as IVisualEntity;
            if (targetVisualEntity != null)
            {
                // Replaces the zone map with an empty one and hides the zones.
                targetVisualEntity.TargetZonesViewModel.SetTargetAreaHitChances(new Dictionary<TargetHitAreaComponent, ITargetZoneViewModel>());
                targetVisualEntity.TargetZonesViewModel.SetTargetZonesEnabled(false);
            }
        }

        public void Initialize(ISelection selection) {
            mSelection = selection;
            selection.CurrentTarget.OnTargetResultChanged += OnTargetResultChanged;
        }

        private void OnTargetResultChanged(object sender, EventArgs e) {
            // Combines the selection's current hovered visual entity with the active skill's last
            // mouse-position evaluation.
            Highlight(mSelection.CurrentTarget.VisualEntity, mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult);
        }

        public void Dispose() {
            mSelection.CurrentTarget.OnTargetResultChanged -= OnTargetResultChanged;
        }
    }
}
