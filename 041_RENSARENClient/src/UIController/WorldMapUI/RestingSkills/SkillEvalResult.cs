/*
 * Reduces a skill evaluation to three flags: success, affordability and logic failure. The flags
 * are built either from a per-target result set or from a base cost and condition check, so the
 * world-map skill buttons can pick a colour and compare results by value.
 */
using System;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.Selection;
using RENSAREN.Client.ViewModels;

namespace RENSAREN.Client.UIController.WorldMapUI.RestingSkills
{
    public class SkillEvalResult : IEquatable<SkillEvalResult>
    {
        public bool IsAffordable;
        public bool LogicFailed;
        public bool IsSuccessfull;

        /// <summary>
        /// True when the logic passed but the costs did not, so NotAffordable gives true and
        /// LogicallyFailed gives false.
        /// </summary>
        public bool CostsOnlyFailed => !LogicFailed && !IsAffordable;

        /// <summary>
        /// Affordable means no target failed on costs alone. Any target that fails its logic sets
        /// LogicFailed.
        /// </summary>
        public static SkillEvalResult FromSkillTargetResult(SkillTargetResults<ISkillViewModel> result)
        {
            return new SkillEvalResult
            {
                IsSuccessfull = result.AreAllSuccessfull,
                IsAffordable = !result.OnlyCostsFailed.Any(),
                LogicFailed = result.LogicFailed.Any()
            };
        }

        public static SkillEvalResult FromBaseCostsAndConditions(BaseCostsAndConditionsEvaluationResult result)
        {
            return new SkillEvalResult
            {
                IsSuccessfull = result.WasSuccessful,
                IsAffordable = !result.FailedCosts.Any(),
                LogicFailed = result.ConditionsFailed
            };
        }

        /// <summary>
        /// Compares only the three flags, so any two results with equal flags count as equal. A
        /// null argument is never equal.
        /// </summary>
        public bool Equals(SkillEvalResult other)
        {
            if (other == null)
            {
                return false;
            }
            return IsSuccessfull == other.IsSuccessfull && IsAffordable == other.IsAffordable && LogicFailed == other.LogicFailed;
        }

        /// <summary>
        /// Shared presets. WorldMapSkill starts from NotAffordable, and WorldMapSkillbar returns
        /// LogicallyFailed when a dry run yields null.
        /// </summary>
        public static SkillEvalResult NotAffordable = new SkillEvalResult { IsSuccessfull = false, IsAffordable = false, LogicFailed = false };
        public static SkillEvalResult OnlyCostsFailed = new SkillEvalResult { IsSuccessfull = false, IsAffordable = false, LogicFailed = true };
        public static SkillEvalResult LogicallyFailed = new SkillEvalResult { IsSuccessfull = false, IsAffordable = true, LogicFailed = true };
        public static SkillEvalResult Successfull = new SkillEvalResult { IsSuccessfull = true, IsAffordable = true, LogicFailed = false };
    }
}
