/*
 * Carries one activity through a single run against one context: the pre-calculation runs first,
 * then every condition and the cost's affordability are checked with failures recorded in the
 * builder, the main calculation runs only if nothing failed, and a full Run then deducts the cost
 * and applies the effect. DryRun stops after the checks and calculations, so both calculations can
 * still change the context.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.GameLogic.Framework
{
    class ActivityRunner<T> where T : class
    {
        private readonly Activity<T> mActivity;
        private readonly T mActivityContext;

        private readonly ActivityFeedbackBuilder<T> mResultBuilder;

        public ActivityRunner(Activity<T> activity, T activityContext)
        {
            mActivity = activity;
            mActivityContext = activityContext;
            mResultBuilder = new ActivityFeedbackBuilder<T>(activity.Id);
        }

        public ActivityFeedback<T> Run()
        {
            CalculateAndCheck();
            ApplyCostsAndEffects();
            return BuildFeedback();
        }

        public ActivityFeedback<T> DryRun()
        {
            CalculateAndCheck();
            return BuildFeedback();
        }

        private void CalculateAndCheck()
        {
            // Runs before any check, even in a dry run and even when a condition later fails.
            mActivity.PreCalculation.ApplyTo(mActivityContext);
            EvaluateConditions();
            EvaluateCostCondition();
            if (mResultBuilder.DidCalculationFail)
                return;
            
            mActivity.Calculation.ApplyTo(mActivityContext);
        }

        private void EvaluateCostCondition()
        {
            if (mActivity.Cost.CanBeAffordedBy(mActivityContext))
                return;

            // The cost itself is recorded as a failing condition, so it appears in
            // FailedConditions beside the regular ones.
            mResultBuilder.WithFailingCondition(mActivity.Cost);
        }

        private void EvaluateConditions()
        {
            mActivity.Condition
                     .Where(c => !c.IsFulfilledBy(mActivityContext))
                     .ToList()
                     .Apply(c => mResultBuilder.WithFailingCondition(c));
        }

        private void ApplyCostsAndEffects()
        {
            // Nothing is deducted or applied when any condition or the cost check failed.
            if (mResultBuilder.DidCalculationFail)
                return;

            mActivity.Cost.DeductFrom(mActivityContext);
            mActivity.Effect.ApplyTo(mActivityContext);
        }

        private ActivityFeedback<T> BuildFeedback()
        {
            return mResultBuilder.Build();
        }
    }

}
