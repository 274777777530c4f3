/*
 * Collects the outcome of one activity run: it starts as successful, and each recorded failing
 * condition is appended and marks the run failed; Build then wraps the id, flag and list into
 * feedback.
 */
using System.Collections.Generic;

namespace Dalvevio.GameLogic.Framework
{
    public class ActivityFeedbackBuilder<T> where T : class
    {
        private bool mWasRunSuccessfully;
        private readonly ulong mActivityId;
        private readonly IList<ICondition<T>> mFailingConditions = new List<ICondition<T>>(); 

        public ActivityFeedbackBuilder(ulong activityId)
        {
            mActivityId = activityId;
            mWasRunSuccessfully = true;
        }

        public bool DidCalculationFail 
        {
            get { return !mWasRunSuccessfully; }
        }

        public ActivityFeedback<T> Build()
        {
            // The feedback receives this builder's own list, not a copy, so conditions added after
            // Build also appear in it.
            return new ActivityFeedback<T>(mActivityId, mWasRunSuccessfully, mFailingConditions);
        }

        public ActivityFeedbackBuilder<T> WithFailingCondition(ICondition<T> failingCondition)
        {
            mFailingConditions.Add(failingCondition);
            mWasRunSuccessfully = false;
            return this;
        }
    }
}
