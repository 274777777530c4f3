/*
 * Stores skill evaluation results keyed by target. It exposes them split into successful, failed,
 * cost-only-failed and logic-failed sets. Each split is built on first access from the full
 * dictionary and cached until Clear or Set drops the caches. Set keeps the caller's dictionary
 * itself, so a later Clear or Set empties that dictionary, and edits made to it after a split is
 * cached are not reflected in that split.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Selection
{
    public class SkillTargetResults<T> : ISkillTargetResults<T>
    {
        private Dictionary<T, ActivityEvaluationResult> mSuccessfullResults;
        private Dictionary<T, ActivityEvaluationResult> mFailedResults;
        /// <summary>
        /// Starts empty so every property works before the first Set.
        /// </summary>
        private Dictionary<T, ActivityEvaluationResult> mAllResults = new Dictionary<T, ActivityEvaluationResult>();

        private Dictionary<T, ActivityEvaluationResult> mOnlyCostsFailedResults;
        private Dictionary<T, ActivityEvaluationResult> mLogicFailedResults;

        public void Clear()
        {
            mAllResults.Clear();

            mSuccessfullResults = null;
            mFailedResults = null;
            mOnlyCostsFailedResults = null;
            mLogicFailedResults = null;
        }

        public void Set(Dictionary<T, ActivityEvaluationResult> results)
        {
            Clear();
            mAllResults = results;
        }

        public Dictionary<T, ActivityEvaluationResult> All
        {
            get { return mAllResults; }
        }

        public bool AreAllSuccessfull
        {
            // Returns true for an empty result set.
            get { return mAllResults.All(p => p.Value.SkillWasSuccessful); }
        }

        public Dictionary<T, ActivityEvaluationResult> Successful
        {
            get { return mSuccessfullResults ?? (mSuccessfullResults = mAllResults.Where(p => p.Value.SkillWasSuccessful).ToDictionary(p => p.Key, p => p.Value)); }
        }

        public Dictionary<T, ActivityEvaluationResult> Failed
        {
            get { return mFailedResults ?? (mFailedResults = mAllResults.Where(p => !p.Value.SkillWasSuccessful).ToDictionary(p => p.Key, p => p.Value)); }
        }

        public Dictionary<T, ActivityEvaluationResult> LogicFailed
        {
            get
            {
                // Failed conditions that are IActivityCost<ActivityParameters> count as cost
                // failures and all others as logic failures. For example, 3 failed conditions with
                // 1 cost leaves 2 logic failures, so the entry is included.
                return mLogicFailedResults ?? (mLogicFailedResults = mAllResults.Where(p =>
                    {
                        var costFailed = p.Value.FailedConditions.OfType<IActivityCost<ActivityParameters>>().Count();
                        var conditionsFailed = p.Value.FailedConditions.Count();
                        var logicFailed = conditionsFailed - costFailed;
                        return conditionsFailed > 0 && logicFailed > 0;
                    }).ToDictionary(p => p.Key, p => p.Value));
            }
        }

        public Dictionary<T, ActivityEvaluationResult> OnlyCostsFailed
        {
            // Included only when there is at least one failure and every failure is a cost. Two
            // cost failures qualify, but two costs plus one other condition do not; that entry
            // appears in LogicFailed instead.
            get { return mOnlyCostsFailedResults ?? (mOnlyCostsFailedResults = mAllResults.Where(p =>
                {
                    var costFailed = p.Value.FailedConditions.OfType<IActivityCost<ActivityParameters>>().Count();
                    return costFailed > 0 && p.Value.FailedConditions.Count() == costFailed;
                }).ToDictionary(p => p.Key, p => p.Value)); }
        }
    }
}
