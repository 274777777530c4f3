/*
 * Answers whether recorded effect feedback steps match a trigger condition by walking time slices,
 * each keyed by agent ID, down to single steps. Evaluate first gathers the allowed agent IDs from
 * the source and targets by entity kind, then stops at the first matching step of an allowed
 * agent. The two query methods filter the same nested slices lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.UnityCommons.Effects.Conditions
{
    public class VisualActivityConditionEvaluator
    {
        private readonly TimeKeysToTimeSlices mTimeSlices;
        private readonly ITimelineEntity mSource;

        private readonly ICollection<ITimelineEntity> mTargets;
        /// <summary>
        /// Rebuilt on each Evaluate call, so it holds only the IDs allowed by the latest condition.
        /// </summary>
        private readonly HashSet<int> mAllowedAgents;

        public VisualActivityConditionEvaluator(TimeKeysToTimeSlices timeSlices, ITimelineEntity source, ICollection<ITimelineEntity> targets)
        {
            mTimeSlices = timeSlices;
            mSource = source;
            mTargets = targets;
            mAllowedAgents = new HashSet<int>();
        }

        /// <summary>
        /// Yields one target per matching step, so an agent with three matching steps appears three
        /// times. First throws if a step's agent ID has no target, such as the source's ID.
        /// </summary>
        public IEnumerable<ITimelineEntity> AgentsByCondition(ITriggerCondition condition)
        {
            return from slice in mTimeSlices
                   from entry in slice.Value
                   from step in entry.Value
                   where condition.IsMatchingStep(step)
                   select mTargets.First(target => target.ID == entry.Key);
        }

        public IEnumerable<AnEffectFeedback> FindAll(int agentId, ITriggerCondition condition)
        {
            return from slice in mTimeSlices
                   from entry in slice.Value
                   where entry.Key == agentId
                   from step in entry.Value
                   where condition.IsMatchingStep(step)
                   select step;
        }

        public bool Evaluate(TriggerCondition condition)
        {
            // Clearing here keeps IDs from a previous condition out of this evaluation.
            mAllowedAgents.Clear();


            if (IsMatchingEntity(condition, mSource)) mAllowedAgents.Add(mSource.ID);

            foreach (var target in mTargets.Where(target_ => IsMatchingEntity(condition, target_)))
            {
                mAllowedAgents.Add(target.ID);
            }


            // With no eligible entity no step can count, so the slice walk is skipped.
            if (mAllowedAgents.Count == 0) return false;


            if (mTimeSlices != null)
            {
                foreach (var timeSlice in mTimeSlices)
                {
                    foreach (var step in timeSlice.Value)
                    {
                        if (!mAllowedAgents.Contains(step.Key)) continue;

                        if (step.Value.Any(condition.IsMatchingStep))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;


        }

        private static bool IsMatchingEntity(TriggerCondition aetherCondition, ITimelineEntity entity)
        {
            // && binds tighter than ||, so Source must be set; then Character accepts non-core
            // entities and Ship accepts core ones. With Source and Character set and Ship unset, a
            // core entity fails.
            return aetherCondition.Source && (aetherCondition.Character && !entity.IsCore || aetherCondition.Ship && entity.IsCore);
        }
    }
}
