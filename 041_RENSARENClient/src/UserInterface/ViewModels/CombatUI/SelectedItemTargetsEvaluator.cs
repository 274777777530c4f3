/*
 * Works out which entities in the acting entity's team field of view a chosen item could target.
 * Evaluate stores the acting entity and the item in fields that the private helpers read. It then
 * picks a skill: the item's default skill, or the first melee-tagged loadout skill when no item is
 * given. It dry-runs that skill's activity against each visible entity. A target is kept when
 * every failed condition of the dry run is a cost, so a target is not hidden just because a cost
 * cannot currently be paid.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class SelectedItemTargetsEvaluator : ISelectedItemTargetsEvaluator
    {
        private readonly IDetectionSystem mDetectionSystem;
        private readonly IStaticData mStaticData;
        private readonly IActivitySystem mActivitySystem;
        private Entity mItem;
        private Entity mEntity;

        public SelectedItemTargetsEvaluator(IDetectionSystem detectionSystem, IStaticData staticData, IActivitySystem activitySystem)
        {
            mDetectionSystem = detectionSystem;
            mStaticData = staticData;
            mActivitySystem = activitySystem;
        }

        public HashSet<Entity> Evaluate(Entity entity, Entity item)
        {
            mEntity = entity;
            mItem = item;
            var skill = GetItemDefaultSkill(mItem);
            return UpdateTargetsForSkill(skill);
        }

        /// <summary>
        /// Builds an evaluator from the detection, static data and activity systems of one
        /// gameworld instance.
        /// </summary>
        public static SelectedItemTargetsEvaluator FromGameworldInstance(IGameworldInstance instance)
        {
            return new SelectedItemTargetsEvaluator(instance.DetectionSystem, instance.StaticData, instance.ActivitySystem);
        }

        private HashSet<Entity> UpdateTargetsForSkill(SkillDefinition skill)
        {
            var hashSet = new HashSet<Entity>();
            // A failed lookup anywhere along the skill path ends up here as null and yields an
            // empty set.
            if (skill == null)
            {
                return hashSet;
            }

            var fieldOfView = mDetectionSystem.GetTeamFieldOfView(mEntity);
            foreach (var enemyEntity in fieldOfView)
            {
                var activityEvaluationResult = mActivitySystem.DryRunActivity(skill.Activity.Id, new NullTriggerActivityContext(), mEntity, enemyEntity.GetAgentGridPosition(), enemyEntity, mItem, 0);
                var castCosts = activityEvaluationResult.FailedConditions.OfType<IActivityCost<ActivityParameters>>();
                var castingCostsCount = castCosts.Count();
                // Only non-cost failures exclude a target. For example, three failed conditions,
                // two of them costs, give 3 > 2, so the entity is skipped. One failed condition
                // that is a cost gives 1 > 1, which is false, so the entity is kept.
                if (activityEvaluationResult.FailedConditions.Count() > castingCostsCount)
                {
                    continue;
                }

                hashSet.Add(enemyEntity);
            }

            return hashSet;
        }

        private SkillDefinition GetItemDefaultSkill(Entity item)
        {
            // 0 is the fallback id when no skill is found. It still goes to the static data
            // lookup, which returns null unless a skill with that id exists.
            var itemSkillId = 0;
            if (item != null)
            {
                itemSkillId = GetSelectedItemSkill(item);
            }
            else
            {
                itemSkillId = GetMeleeSkill();
            }

            return GetSkillDefinition(itemSkillId);
        }

        private int GetSelectedItemSkill(Entity item)
        {
            if (item.TryGetComponent(out SelectedItemSkillComponent selectedItemSkillComponent))
            {
                return selectedItemSkillComponent.DefaultSkill;
            }

            return 0;
        }

        private int GetMeleeSkill()
        {
            if (mEntity.TryGetComponent(out SkillLoadoutComponent skillLoadoutComponent))
            {
                // Takes the first loadout skill whose tags contain "Melee", in the order
                // AvailableSkills yields them.
                var meleeWeaponSkill = skillLoadoutComponent.AvailableSkills.FirstOrDefault(p => p.Tags.Contains("Melee"));
                if (meleeWeaponSkill != null)
                {
                    return meleeWeaponSkill.Id;
                }
            }

            return 0;
        }

        private SkillDefinition GetSkillDefinition(int skillId)
        {
            if (mStaticData.GameData.Skills.TryGet(skillId, out SkillDefinition skill))
            {
                return skill;
            }

            return null;
        }
    }
}
