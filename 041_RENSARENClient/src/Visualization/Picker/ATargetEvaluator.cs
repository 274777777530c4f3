/*
 * Works out which entities a skill can target by dry-running the skill's activity against each
 * candidate. Subclasses supply the candidate set and the target filters a skill carries. This base
 * turns each candidate into an ActivityEvaluationResult keyed by its visual entity.
 * GetAvailableTargetResults sends every candidate from GetAvailableTargets through GetResult,
 * which hands the call to the dry runner. IsValidTarget and TargetFilterApplies are helpers that
 * subclasses can use when building their candidate lists.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.Visualization.Picker
{
    public abstract class ATargetEvaluator : ITargetEvaluator
    {
        protected readonly IActivitySystemDryRunner mActivitySystemDryRunner;
        protected readonly IStaticData mStaticData;
        protected readonly EntitySystem mEntitySystem;
        protected readonly IVisualEntityRegistry mVisualEntityRegistry;

        public ATargetEvaluator(EntitySystem entitySystem, IVisualEntityRegistry visualEntityRegistry,
            IActivitySystemDryRunner activitySystemDryRunner, IStaticData staticData)
        {
            mEntitySystem = entitySystem;
            mVisualEntityRegistry = visualEntityRegistry;
            mActivitySystemDryRunner = activitySystemDryRunner;
            mStaticData = staticData;
        }

        /// <summary>
        /// Supplies the candidates evaluated by GetAvailableTargetResults. Each must appear only
        /// once, since the results are collected with ToDictionary, which throws on a duplicate
        /// key.
        /// </summary>
        protected abstract IEnumerable<IGenericVisualEntity> GetAvailableTargets(
            IGenericVisualEntity source, SkillDefinition skill);

        /// <summary>
        /// Returns the filters that a target's TargetFilterComponent must match; null or empty
        /// means TargetFilterApplies does no filtering.
        /// </summary>
        protected abstract TargetFilter[] GetTargetFiltersOfSkill(SkillDefinition skill);

        public SkillTargetResults<IGenericVisualEntity> GetAvailableTargetResults(IGenericVisualEntity source,
            SkillDefinition skill, int skillConfiguration)
        {
            // The activity context is looked up per target from the skill id and configuration.
            // The cell passed is the target's own grid position, and executingEntity is null for
            // these evaluations.
            Dictionary<IGenericVisualEntity, ActivityEvaluationResult> results
                = GetAvailableTargets(source, skill)
                    .Select(target => new
                        {
                            target = target,
                            result = GetResult(skill.Activity,
                                mStaticData.GetSkillConfigurationActivityContext(skill.Id, skillConfiguration),
                                source.Entity, target.Entity.GetAgentGridPosition(), target.Entity, null)
                        })
                        .Select(r => new {r.result, r.target})
                        .ToDictionary(r => r.target, r => r.result);


            var skillTargetResults = new SkillTargetResults<IGenericVisualEntity>();
            skillTargetResults.Set(results);
            return skillTargetResults;
        }

        public IntVector2D GetEntityPosition(IGenericVisualEntity visualEntity)
        {
            return visualEntity.Entity.GetAgentGridPosition();
        }

        /// <summary>
        /// Forwards straight to the dry runner; targetAreaId is 0 when the caller gives none.
        /// </summary>
        public ActivityEvaluationResult GetResult(int skillId, ITriggerActivityContext triggerActivityContext,
            Entity source, IntVector2D cellCoordinates, Entity target, Entity executingEntity, int targetAreaId = 0)
        {
            return mActivitySystemDryRunner.DryRunActivity(skillId, triggerActivityContext, source,
                cellCoordinates, target, executingEntity, targetAreaId);
        }

        /// <summary>
        /// Convenience overload taking the Activity itself; only its Id is forwarded.
        /// </summary>
        public ActivityEvaluationResult GetResult(Activity skill,
            ITriggerActivityContext triggerActivityContext, Entity source, IntVector2D cellCoordinates, Entity target,
            Entity executingEntity, int targetAreaId = 0)
        {
            return GetResult(skill.Id, triggerActivityContext, source, cellCoordinates, target, executingEntity,
                targetAreaId);
        }

        /// <summary>
        /// A target qualifies only if it has a visual in the registry, has one of the three
        /// position component kinds, and its GameplayPropertiesComponent does not mark it as
        /// ignored in target selection.
        /// </summary>
        protected virtual bool IsValidTarget(Entity e)
        {
            bool hasAgentPositionComponent = e.HasComponent<IPositionComponent>()
                                             || e.HasComponent<NodeGraphPositionComponent>()
                                             || e.HasComponent<GraphNodeComponent>();
            return (mVisualEntityRegistry.Exists(e.Id)
                    && hasAgentPositionComponent
                    && mEntitySystem.EvaluateComponent<GameplayPropertiesComponent>(e,
                        c => !c.IgnoredInTargetSelection));
        }

        private bool IsFilterEmpty(TargetFilter[] filter)
        {
            return filter == null || filter.Length == 0;
        }

        /// <summary>
        /// Every entity passes when the skill has no filters. Otherwise the entity needs a
        /// TargetFilterComponent that shares at least one filter with the skill: skill filters {A,
        /// B} with AppliesFor {B} pass, AppliesFor {C} fails, and an entity without the component
        /// fails.
        /// </summary>
        protected bool TargetFilterApplies(Entity entity, SkillDefinition skill)
        {
            TargetFilter[] skillFilterDefinition = GetTargetFiltersOfSkill(skill);

            if (IsFilterEmpty(skillFilterDefinition))
            {
                return true;
            }

            TargetFilterComponent filter;
            return entity.TryGetComponent<TargetFilterComponent>(out filter)
                   && skillFilterDefinition.Any(p => filter.AppliesFor.Contains(p));
        }
    }
}
