/*
 * Result record of running an activity, holding its id, a success flag and the failed conditions;
 * the internal constructor keeps creation inside this assembly, here through
 * ActivityFeedbackBuilder.
 */
using System.Collections.Generic;

namespace Dalvevio.GameLogic.Framework
{
    public class ActivityFeedback<T> : Effects.AFeedback where T : class
    {
        internal ActivityFeedback(ulong activityId, bool wasRunSuccessfully, IEnumerable<ICondition<T>> failedConditions)
        {
            ActivityId = activityId;
            WasRunSuccessfully = wasRunSuccessfully;
            FailedConditions = failedConditions;
        }

        public ulong ActivityId { get; private set; }

        public bool WasRunSuccessfully { get; private set; }

        public IEnumerable<ICondition<T>> FailedConditions { get; set; }

        public override string ToString()
        {
            // The failed conditions are left out of this text.
            return string.Format("Activity Id {0}, Successful: {1}", ActivityId, WasRunSuccessfully);
        }
    }
}
