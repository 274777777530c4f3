/*
 * Extracts the base-cost parts of an activity cost. A base cost comes back as a one-element
 * sequence. A combined cost yields its base-cost members. Anything else yields a shared empty
 * sequence.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public static class CostExtensions
    {
        private static readonly IEnumerable<IActivityCost<ActivityParameters>> sEmptyBaseCosts =
            new IActivityCost<ActivityParameters>[] { /* none */ };

        public static IEnumerable<IActivityCost<ActivityParameters>> RetrieveBaseCosts(this IActivityCost<ActivityParameters> cost)
        {
            // Checked first, so a cost that is itself an IBaseCost is returned as is even if it is
            // also a combined cost.
            if (cost is IBaseCost)
            {
                return new[] { cost };
            }

            var combinedCost = cost as CombinedActivityCost<ActivityParameters>;
            if (combinedCost != null)
            {
                // Filters lazily and only one level deep. Base costs inside nested combined costs
                // are not returned.
                return combinedCost.Where(c => c is IBaseCost);
            }

            // One static empty array shared by every call, which avoids allocating per call.
            return sEmptyBaseCosts;
        }
    }
}
