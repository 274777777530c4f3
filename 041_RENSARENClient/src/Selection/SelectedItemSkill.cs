/*
 * Tracks which skill the active entity's selected item grants and computes the targets that skill
 * can reach. It follows the active skill through its change and configuration events. The skill
 * comes from the active skill itself, from the selected item's skill component, or, when no item
 * is selected, from the entity's first loadout skill tagged Melee. After resolving, it
 * re-evaluates targets through the target evaluator. OnSelectedItemSkillChanged fires when the
 * resolved skill differs, and OnResultChanged fires after every evaluation. Init must supply the
 * entity lookup before Update or a matching configuration change runs, because both invoke that
 * delegate unchecked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;

namespace RENSAREN.Client.Selection
{
    public class SelectedItemSkill : ISelectedItemSkill
    {
        private IStaticData mStaticData;
        private ITargetEvaluator mTargetEvaluator;
        private IGameworldInstance mGameworldInstance;
        /// <summary>
        /// Supplied by Init and null until then; invoking it earlier throws NullReferenceException.
        /// </summary>
        private Func<IGenericVisualEntity> mRetreiveActiveVisualEntity;
        private SkillDefinition mSkill;
        private IActiveSkill mActiveSkill;

        public SkillDefinition Skill => mSkill;
        public SkillTargetResults<IGenericVisualEntity> TargetResults { get; private set; } = new SkillTargetResults<IGenericVisualEntity>();

        /// <summary>
        /// OnResultChanged handlers live in a list rather than a multicast delegate, so they can be
        /// invoked in reverse order of subscription.
        /// </summary>
        private readonly List<EventHandler> mOnResultChanged = new List<EventHandler>();
        public event EventHandler OnSelectedItemSkillChanged;

        public SelectedItemSkill(ITargetEvaluator targetEvaluator, IGameworldInstance gameworldInstance, IActiveSkill activeSkill)
        {
            mStaticData = gameworldInstance.StaticData;
            mTargetEvaluator = targetEvaluator;
            mGameworldInstance = gameworldInstance;
            mActiveSkill = activeSkill;

            mActiveSkill.OnActiveSkillChanged += OnActiveSkillChanged;
            mActiveSkill.OnConfigurationChanged += OnConfigurationChanged;
        }

        private void InvokeSkillChanged(EventArgs eventArgs)
        {
            OnSelectedItemSkillChanged?.Invoke(this, eventArgs);
        }

        private void OnActiveSkillChanged(object sender, EventArgs e)
        {
            if (mActiveSkill.Skill == null)
            {
                return;
            }

            // Re-resolves only when the active skill's id differs from the resolved one; a cleared
            // active skill leaves the current state untouched.
            if (mSkill == null || mActiveSkill.Skill.Id != mSkill.Id)
            {
                Update();
            }
        }

        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            // This is triggered only for skills (not for item based skill, i.e. melee skill) 
            // or when a weapon is selected at the moment (not for old weapons)
            if (mActiveSkill.Skill == null || mSkill == null)
            {
                return;
            }

            // A configuration change on the resolved skill re-evaluates targets with the new
            // stored index but keeps the resolved skill and raises no skill-changed event.
            if (mActiveSkill.Skill.Id == mSkill.Id)
            {
                var visualEntity = mRetreiveActiveVisualEntity();

                // There are exceptions (like Unique Shinar) that may use two weapons at the same time.
                // However for targeting try to use the existing above branch (for unsheatting weapons reason)
                // even though item (not skill) conifguration changed.
                Update(visualEntity, mSkill);
            }
        }

        public void Init(Func<IGenericVisualEntity> retreiveActiveVisualEntity)
        {
            mRetreiveActiveVisualEntity = retreiveActiveVisualEntity;
        }

        public void EvaluateAvailableTargets(IGenericVisualEntity source, SkillDefinition skill, int newSkillConfigurationIndex)
        {
            // Results are cleared first, so an unsupported skill, a missing source or a
            // positionless entity still publishes an empty set to OnResultChanged.
            TargetResults.Clear();

            // Only targets can be evaluated
            if (skill != null && source != null && source.Entity.HasComponent<IPositionComponent>() && ActivityExtensions.IsSelectionTypeEntityBased(ActivityExtensions.FindTargetSelection(skill.Activity).SelectionType))
            {
                // Replaces the instance rather than filling it, so code holding the previous
                // TargetResults keeps the cleared object.
                TargetResults = mTargetEvaluator.GetAvailableTargetResults(source, skill, newSkillConfigurationIndex);
            }

            InvokeResultChanged(EventArgs.Empty);
        }

        public event EventHandler OnResultChanged
        {
            add => mOnResultChanged.Add(value);
            remove => mOnResultChanged.Remove(value);
        }

        private void InvokeResultChanged(EventArgs eventArgs)
        {
            // Iterate reversed, to guarantee UI elements, which are subscribing as later as possible.
            foreach (var invocationList in mOnResultChanged.OfType<EventHandler>().Reverse())
            {
                invocationList(this, eventArgs);
            }
        }

        public void Dispose()
        {
            // Detaches exactly the two subscriptions made in the constructor, so after disposal
            // active skill changes no longer trigger updates.
            mActiveSkill.OnActiveSkillChanged -= OnActiveSkillChanged;
            mActiveSkill.OnConfigurationChanged -= OnConfigurationChanged;
        }

        public void Update()
        {
            var visualEntity = mRetreiveActiveVisualEntity();

            // With no active entity, nothing is resolved and no events fire.
            if (visualEntity != null)
            {
                var previousSkill = mSkill;

                // For Melee skill id is fixed
                if (mActiveSkill != null && mActiveSkill.Skill != null && mActiveSkill.Skill.Id == 1376566)
                {
                    // With this fixed id, the active skill is used as is and is not looked up from
                    // the selected item.
                    mSkill = mActiveSkill.Skill; // fix for Unique Shinar, if she unsheats 2 axes she can use "RegularAttackMelee" skill only once
                }
                else
                {
                    mSkill = GetCurrentItemSkill(visualEntity.Entity);
                }

                // Compares references: a different definition, including a change to or from null,
                // raises OnSelectedItemSkillChanged before targets are re-evaluated.
                if (previousSkill != mSkill)
                {
                    InvokeSkillChanged(EventArgs.Empty);
                }

                Update(visualEntity, mSkill);
            }
        }

        private SkillDefinition GetCurrentItemSkill(Entity source)
        {
            var currentItem = mGameworldInstance.MetaSystemsContext.EquipmentSystem.GetCurrentSelectedItem(source);
            return GetSkill(source, currentItem);
        }

        private void Update(IGenericVisualEntity source, SkillDefinition skill)
        {
            if (source != null)
            {
                // The stored configuration index comes from the resolved skill, or is -1 when no
                // skill is resolved.
                var skillConfigurationIndex = mSkill != null && source != null ? mSkill.SkillConfigurationSelection.GetStoredConfig(mSkill, source.Entity) : -1;
                EvaluateAvailableTargets(source, skill, skillConfigurationIndex);
            }
        }

        private SkillDefinition GetSkill(Entity entity, Entity item)
        {
            var skillId = 0;

            // A held item decides the skill through its component; only an empty hand falls back
            // to the loadout's melee skill.
            if (item != null)
            {
                skillId = GetSelectedItemSkill(item);
            }
            else
            {
                skillId = GetMeleeSkill(entity);
            }

            return GetSkillDefinition(skillId);
        }

        private int GetSelectedItemSkill(Entity item)
        {
            // Try to get the data from item data directly (allows setting skill override, see Illusion skill)
            if (item.TryGetComponent<SelectedItemSkillComponent>(out var selectedItemSkillComponent))
            {
                // The active skill wins when the item lists it; otherwise the item's default skill
                // applies.
                if (mActiveSkill.Skill != null &&  selectedItemSkillComponent.Skills.Contains(mActiveSkill.Skill.Id))
                {
                    return mActiveSkill.Skill.Id;
                }
                else
                {
                    return selectedItemSkillComponent.DefaultSkill;
                }
            }

            // 0 serves as "no skill" here, and GetSkillDefinition returns null for it unless
            // static data holds id 0.
            return 0;
        }

        private int GetMeleeSkill(Entity entity)
        {
            if (entity.TryGetComponent<SkillLoadoutComponent>(out var skillLoadout))
            {
                // Takes the first loadout skill tagged Melee, in loadout order.
                var skillDefinition = skillLoadout.AvailableSkills.FirstOrDefault((p) => p.Tags.Contains("Melee"));

                if (skillDefinition != null)
                {
                    return skillDefinition.Id;
                }
            }

            return 0;
        }

        private SkillDefinition GetSkillDefinition(int skillId)
        {
            if (mStaticData.GameData.Skills.TryGet(skillId, out var skillDefinition))
            {
                return skillDefinition;
            }

            return null;
        }
    }
}
