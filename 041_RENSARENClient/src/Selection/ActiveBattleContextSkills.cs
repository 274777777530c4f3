/*
 * Keeps a dictionary of the skills the active entity could use at the targeted grid cell. It
 * rebuilds that dictionary from scratch whenever one of four inputs changes: the active visual
 * entity, the target position, whether the local player controls that entity, and a busy flag.
 * Each setter stores its value and calls Update, which clears the dictionary and refills it only
 * while all inputs allow it. Refilling asks the grid cell for the skills its occupants offer,
 * drops locked or overridden ones, and dry-runs each activity. A skill is kept when every failed
 * condition is a cost, and listeners are told through OnAvailableSkillsChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Selection
{
    public class ActiveBattleContextSkills : IUpdateableActiveBattleContextSkills
    {
        private readonly IGameworldInstance mGameworldInstance;

        private IGenericVisualEntity mActiveEntity;
        private bool mIsControlledByMyPlayer;
        /// <summary>
        /// Starts as InvalidVector, which keeps the dictionary empty until a real target position
        /// is set.
        /// </summary>
        private IntVector2D mTargetPosition = IntVector2D.InvalidVector;
        private bool mIsBusy;

        public event Action OnAvailableSkillsChanged;

        /// <summary>
        /// Maps each usable skill to its dry-run result, so callers can read the reported costs
        /// without evaluating again. The same instance is cleared and refilled in place, so a held
        /// reference stays valid across updates.
        /// </summary>
        public Dictionary<SkillDefinition, ActivityEvaluationResult> AvailableSkills { get; } = new Dictionary<SkillDefinition, ActivityEvaluationResult>();

        public ActiveBattleContextSkills(IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;
        }

        public void UpdateActiveEntity(IGenericVisualEntity visualEntity)
        {
            mActiveEntity = visualEntity;
            Update();
        }

        public void UpdateTargetPosition(IntVector2D targetPosition)
        {
            mTargetPosition = targetPosition;
            Update();
        }

        public void UpdateIsControlledByMyPlayer(bool isControlledByMyPlayer)
        {
            mIsControlledByMyPlayer = isControlledByMyPlayer;
            Update();
        }

        public void OnBusy()
        {
            // While busy, Update leaves the dictionary empty; OnReady restores availability.
            mIsBusy = true;
            Update();
        }

        public void OnReady()
        {
            mIsBusy = false;
            Update();
        }

        private void Update()
        {
            var previousAvailableSkillsAmount = AvailableSkills.Count;

            AvailableSkills.Clear();

            if (mActiveEntity != null && mIsControlledByMyPlayer && mTargetPosition != IntVector2D.InvalidVector && !mIsBusy)
            {
                UpdateSkills();
            }

            var newAvailableSkillsAmount = AvailableSkills.Count;

            // Fires when the count changed or anything is available. Going from 0 to 0 stays
            // silent, 3 to 3 still fires because the contents may differ, and 2 to 0 fires once so
            // listeners can clear.
            if (previousAvailableSkillsAmount != newAvailableSkillsAmount || newAvailableSkillsAmount != 0)
            {
                OnAvailableSkillsChanged?.Invoke();
            }
        }

        private void UpdateSkills()
        {
            var entity = mActiveEntity.Entity;

            // An entity without a grid position gets no skills, so the dictionary stays empty.
            if (!entity.HasComponent<IPositionComponent>())
            {
                return;
            }

            // The cell groups its participants by skill id, and several occupants may offer the
            // same skill.
            var participantsAtTargetPosition = mGameworldInstance.RuntimeGrid[mTargetPosition].GetContextSkills();
            var targetSkillIds = new HashSet<SkillDefinition>();

            foreach (var skillId in participantsAtTargetPosition.Keys)
            {
                if (mGameworldInstance.StaticData.GameData.Skills.TryGet(skillId, out var skillTargetDefinition))
                {
                    targetSkillIds.Add(skillTargetDefinition);
                }
            }

            foreach (var skillId in participantsAtTargetPosition.Keys)
            {
                // Ids that static game data does not know are skipped.
                if (!mGameworldInstance.StaticData.GameData.Skills.TryGet(skillId, out var skillDefinition))
                {
                    continue;
                }

                var item = mGameworldInstance.MetaSystemsContext.EquipmentSystem.GetCurrentSelectedItem(entity);

                if (!mGameworldInstance.SkillSystem.IsSkillUnlocked(skillDefinition, entity, item))
                {
                    continue;
                }

                if (mGameworldInstance.SkillSystem.IsSkillOverriden(entity, skillDefinition))
                {
                    continue;
                }

                var participantsOfSkillId = participantsAtTargetPosition[skillId];
                // The participant nearest the target cell by squared grid distance becomes the
                // skill target; squared distance orders the same as real distance without a square
                // root. OrderBy is stable, so ties keep the cell's order, and an empty group
                // yields null.
                var target = participantsOfSkillId.OrderBy(p =>
                {
                    var positionComponent = p.GetComponent<IPositionComponent>();
                    return positionComponent?.GridPosition.DistanceToSquared(mTargetPosition);
                }).FirstOrDefault();

                SkillConfiguration skillConfig = null;
                var currentlyActiveConfigIndex = skillDefinition.SkillConfigurationSelection.GetStoredConfig(skillDefinition, entity);
                // A stored index outside the configuration list, such as -1, means no
                // configuration, and the activity then runs with the shared null context.
                if (currentlyActiveConfigIndex >= 0 && currentlyActiveConfigIndex < skillDefinition.Configurations.Count)
                {
                    skillConfig = skillDefinition.Configurations[currentlyActiveConfigIndex];
                }

                var activityContext = skillConfig == null ? (ITriggerActivityContext)NullTriggerActivityContext.Instance : skillConfig.ActivityContext;
                var activityEvaluationResult = mGameworldInstance.ActivitySystem.DryRunActivity(skillDefinition.Activity.Id, activityContext, entity, mTargetPosition, target, item);
                var activityCosts = activityEvaluationResult.FailedConditions.OfType<IActivityCost<ActivityParameters>>();
                // Costs count as failed conditions but do not hide a skill. With 3 failures of
                // which 2 are costs, 3 > 2 and the skill is dropped; with 2 failures that are both
                // costs it stays, and its result still lists those costs.
                var hasUnfulfilledConditions = activityEvaluationResult.FailedConditions.Count() > activityCosts.Count();

                if (!hasUnfulfilledConditions)
                {
                    AvailableSkills.Add(skillDefinition, activityEvaluationResult);
                }
            }
        }
    }
}
