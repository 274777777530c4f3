/*
 * Walks a tree of activity costs, where a combined cost is a sequence of child costs, to fill a
 * skill data builder and to find the first cost of a given type. Both public methods recurse
 * depth-first through nested combined costs, in the order the children are enumerated.
 */
namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    using System.Collections.Generic;
    using Dalvevio.GameLogic.Costs;
    using Dalvevio.GameLogic.Framework;
    using RENSAREN.ServerClientCommons.GameLogic.Costs;
    using RENSAREN.ServerClientCommons.GameLogic.Effects;
    using ActivityParameters = RENSAREN.ServerClientCommons.Interfaces.Gameworld.ActivityParameters;

    public static class CostExtensions
    {
        public static void ExtractData(this IActivityCost<ActivityParameters> cost, SkillDataBuilder skillDataBuilder)
        {
            // For a cost that is not combined this cast gives null, so the helper returns at once
            // and only the two calls below apply.
            ExtractCombinedCostData(skillDataBuilder, cost as Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs.CombinedActivityCost<ActivityParameters>);
            skillDataBuilder.WithSourceAetherCosts(cost as SourceAetherCosts);
            skillDataBuilder.WithSourceCoreAetherShellCosts(cost as SourceCoreAetherShellCost);
        }

        private static void ExtractCombinedCostData(SkillDataBuilder skillDataBuilder, IEnumerable<IActivityCost<ActivityParameters>> combinedCosts)
        {
            if (combinedCosts == null)
            {
                return;
            }

            foreach (IActivityCost<ActivityParameters> childCost in combinedCosts)
            {
                ExtractData(childCost, skillDataBuilder);
            }
        }

        public static T Get<T>(this IActivityCost<ActivityParameters> cost)
            where T: class, IActivityCost<ActivityParameters>
        {
            var combined = cost as Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs.CombinedActivityCost<ActivityParameters>;
            if (combined == null)
            {
                // Leaf case: returns the cost itself when it is a T, otherwise null.
                return cost as T;
            }

            foreach (IActivityCost<ActivityParameters> subCost in combined)
            {
                // Recursing lets nested combined costs be searched too, so combined(A,
                // combined(B)) searched for B's type returns B from the inner node.
                var result = subCost.Get<T>();
                if (!Equals(result, default(T)))
                {
                    return result;
                }
            }

            // Reached when the combined cost is empty or no child held a T, giving null.
            return default(T);
        }
    }
}
