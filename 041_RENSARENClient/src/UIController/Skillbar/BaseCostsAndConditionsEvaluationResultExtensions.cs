/*
 * Turns an evaluation result into one failure message for the skillbar. A null result, null
 * details or an empty detail list give an empty string; otherwise the text of the lowest-Priority
 * detail is returned.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.UIController.Skillbar
{
    public static class BaseCostsAndConditionsEvaluationResultExtensions
    {
        public static string GetFailedConditionDetail(this BaseCostsAndConditionsEvaluationResult result)
        {
            return result == null
                ? string.Empty
                : GetFailedConditionDetail(result.Details);
        }

        private static string GetFailedConditionDetail(this IEnumerable<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.FailedConditionDetail> details)
        {
            // Ordering is ascending and stable, so priorities 2 and 0 pick the 0 entry, and equal
            // priorities keep their list order.
            return details != null && details.Any() ? (from detail in details orderby detail.Priority select detail).First().Detail : string.Empty;
        }
    }
}
