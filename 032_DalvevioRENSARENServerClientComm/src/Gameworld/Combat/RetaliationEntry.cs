/*
 * Describes one pending counter-attack. Source is the entity that would retaliate, Target is the
 * one it hits back, and SourceComponent holds the retaliator's settings. RetaliationSystem first
 * rolls DoesRetaliate, later stores an evaluation through SetResult, and only after that can
 * Retaliate run the chosen skill and activities.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat
{
    public class RetaliationEntry : IEquatable<RetaliationEntry>
    {
        public Entity Source;
        public Entity Target;
        public RetaliateComponent SourceComponent;
        /// <summary>
        /// Null until SetResult is called; Retaliate and WasSuccessfull both treat null as nothing
        /// to do.
        /// </summary>
        private RetaliationSystem.RetaliationEvaluationResult mResult;

        public RetaliationEntry(Entity source, RetaliateComponent sourceComponent, Entity target)
        {
            Source = source;
            Target = target;
            SourceComponent = sourceComponent;
        }

        /// <summary>
        /// Calls the predicate in Source, Target order; RetaliationSystem passes its enemy test
        /// here.
        /// </summary>
        public bool RelationshipApplies(Func<Entity, Entity, bool> predicate)
        {
            return predicate(Source, Target);
        }

        /// <summary>
        /// The chance comes from the component's table, evaluated at the source's current status
        /// value. For example, a chance of 0.25 passes for a roll of 0.1 but not for 0.4. A missing
        /// component always fails, and carried entities never retaliate.
        /// </summary>
        public bool DoesRetaliate(double randomDouble)
        {
            if (SourceComponent == null)
            {
                return false;
            }

            var statusValue = Source.GetStatusValueOrDefault(SourceComponent.StatusValueId, 0f);
            var chance = SourceComponent.ChanceTable.Evaluate(statusValue, 0f);
            var isCarried = Source.HasComponent<CarriedEntityComponent>();
            return randomDouble < chance && !isCarried;
        }

        /// <summary>
        /// Equality is by reference on both Source and Target, so List.Contains treats two entries
        /// for the same pair as duplicates.
        /// </summary>
        public bool Equals(RetaliationEntry other)
        {
            return ReferenceEquals(other.Target, Target) && ReferenceEquals(other.Source, Source);
        }

        /// <summary>
        /// If ActivityId is non-zero, that activity runs first, carrying the item id in its context
        /// when the weapon must be equipped. The skill activity then runs with an empty context.
        /// Both target the Target's grid position.
        /// </summary>
        public void Retaliate(IActivitySystem activitySystem)
        {
            if (mResult == null)
            {
                return;
            }

            var item = mResult.ExecutingEntityResult.Item;
            var skillId = mResult.ExecutingEntityResult.SkillId;
            var context = new TriggerActivityContext(new Dictionary<string, float>(), new Dictionary<string, string>());
            if (mResult.ExecutingEntityResult.MustEquip && item != null)
            {
                context.AddNumber(GameLogic.TriggerActivity.ContextEntries.ItemId, mResult.ExecutingEntityResult.Item.Id);
            }

            var activityId = SourceComponent.ActivityId;
            if (activityId != 0)
            {
                activitySystem.RunActivity(activityId, context, Source, Target.GetAgentGridPosition(), Target, item);
            }
            activitySystem.RunActivity(skillId, new NullTriggerActivityContext(), Source, Target.GetAgentGridPosition(), Target, item);
        }

        /// <summary>
        /// Called by RetaliationSystem.TryRetaliate before WasSuccessfull is read.
        /// </summary>
        public void SetResult(RetaliationSystem.RetaliationEvaluationResult result)
        {
            mResult = result;
        }

        /// <summary>
        /// False until a result has been set.
        /// </summary>
        public bool WasSuccessfull
        {
            get
            {
                if (mResult == null)
                {
                    return false;
                }
                return mResult.WasSuccessfull;
            }
        }
    }
}
