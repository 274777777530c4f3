/*
 * Answers questions about an activity's targeting and costs by inspecting its pre-calculation tree
 * and its cost objects. Every targeting check goes through FindTargetSelection, which walks
 * PreCalculation and nested CombinedSourceCalculation entries to find the single
 * IActivityTargetSelection, then compares its SelectionType. The cost helpers either sum action
 * costs across nested combined costs or return the first cost of a wanted type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public static class ActivityExtensions
    {
        /// <summary>
        /// Like the other Is...Activity checks, this returns false when there is no target
        /// selection. When there are several, the ArgumentException from FindTargetSelection is not
        /// caught and reaches the caller.
        /// </summary>
        public static bool IsSelfTargetedActivity(this Activity activity)
        {
            var targetSelection = FindTargetSelection(activity);
            if (targetSelection == null)
            {
                return false;
            }

            return targetSelection.SelectionType == ActivitySelectionType.Self;
        }

        public static bool IsInventoryOwnerActivity(this Activity activity)
        {
            var targetSelection = FindTargetSelection(activity);
            if (targetSelection == null)
            {
                return false;
            }

            return targetSelection.SelectionType == ActivitySelectionType.InventoryOwner;
        }

        public static bool IsInventorySlotActivity(this Activity activity)
        {
            var targetSelection = FindTargetSelection(activity);
            if (targetSelection == null)
            {
                return false;
            }

            return targetSelection.SelectionType == ActivitySelectionType.InventorySlot;
        }

        public static InventorySlotTargetSelection
            GetInventorySlotTargetSelection(this Activity activity)
        {
            var targetSelection = FindTargetSelection(activity);
            if (targetSelection == null)
            {
                return null;
            }

            // Returns null both when there is no selection and when the selection is of another
            // class.
            return targetSelection is InventorySlotTargetSelection
                ? targetSelection as InventorySlotTargetSelection
                : null;
        }

        /// <summary>
        /// Starts from an empty ActionCost and adds with its + operator, so the result is never
        /// null. An AnActivityCost adds its own action cost, a combined cost is summed recursively
        /// over its entries, and any other cost type adds nothing. E.g. an AnActivityCost next to a
        /// nested combined cost holding a second AnActivityCost gives the sum of both.
        /// </summary>
        public static ActionCost GetCost(IActivityCost<ActivityParameters> activityCost,
                                                ActivityParameters parameters)
        {
            var cost = new ActionCost();
            if (activityCost is Gameworld.AnActivityCost)
            {
                var anActivityCost = activityCost as Gameworld.AnActivityCost;
                var actionCost = anActivityCost.GetActionCost(parameters);
                if (actionCost != null)
                {
                    cost += actionCost;
                }
            }
            else if (activityCost is CombinedActivityCost<ActivityParameters>)
            {
                var combinedCost = activityCost as CombinedActivityCost<ActivityParameters>;
                foreach (var innerCost in combinedCost)
                {
                    var actionCost = GetCost(innerCost, parameters);
                    if (actionCost != null)
                    {
                        cost += actionCost;
                    }
                }
            }

            return cost;
        }

        public static bool IsAoEActivity(this Activity activity)
        {
            var targetSelection = FindTargetSelection(activity);
            if (targetSelection == null)
            {
                return false;
            }

            return targetSelection.SelectionType == ActivitySelectionType.AoE;
        }

        public static bool IsPositionActivity(this Activity activity)
        {
            var targetSelection = FindTargetSelection(activity);
            if (targetSelection == null)
            {
                return false;
            }

            return targetSelection.SelectionType == ActivitySelectionType.Position;
        }

        public static bool IsSingleTargetActivity(this Activity activity)
        {
            var targetSelection = FindTargetSelection(activity);
            if (targetSelection == null)
            {
                return false;
            }

            return targetSelection.SelectionType == ActivitySelectionType.Target;
        }

        /// <summary>
        /// True for Target, InventoryOwner and Self; every other type, including AoE, Position and
        /// InventorySlot, is not entity-based.
        /// </summary>
        public static bool IsSelectionTypeEntityBased(ActivitySelectionType type)
        {
            switch (type)
            {
                case ActivitySelectionType.Target:
                case ActivitySelectionType.InventoryOwner:
                case ActivitySelectionType.Self:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Allows at most one selection in the tree: with none it returns null, and with two or
        /// more it throws an error naming the activity id.
        /// </summary>
        public static IActivityTargetSelection FindTargetSelection(Activity<ActivityParameters> activity)
        {
            var results = new List<IActivityTargetSelection>();
            DetermineTargetSelectionsRecursively(activity.PreCalculation, results);
            if (results.Count > 1)
            {
                throw new ArgumentException(string.Format("More than one Target selection for Activity '{0}'",
                    activity.Id));
            }
            return results.SingleOrDefault();
        }

        private static void DetermineTargetSelectionsRecursively(ICalculation<ActivityParameters> preCalculation,
            ICollection<IActivityTargetSelection> results)
        {
            // One node can be both a target selection and a combined calculation, so both checks
            // run. A null PreCalculation fails both casts and adds nothing.
            var getTarget = preCalculation as IActivityTargetSelection;
            if (getTarget != null)
            {
                results.Add(getTarget);
            }

            // Only CombinedSourceCalculation is searched further; a selection inside any other
            // kind of calculation is not found.
            var combined = preCalculation as Calculation.CombinedSourceCalculation;
            if (combined != null)
            {
                foreach (var innerCalculation in combined.InnerCalculations)
                {
                    DetermineTargetSelectionsRecursively(innerCalculation, results);
                }
            }
        }

        /// <summary>
        /// Checks the cost itself first, then only the direct entries of a combined cost. Returns
        /// null when neither is an AmmoCost.
        /// </summary>
        public static IActivityCost<ActivityParameters> RetrieveAmmoCost(this Activity activity)
        {
            if (activity.Cost is AmmoCost)
            {
                return activity.Cost;
            }

            var combinedActivityCost = activity.Cost as CombinedActivityCost<ActivityParameters>;
            if (combinedActivityCost == null)
            {
                return null;
            }

            return combinedActivityCost.FirstOrDefaultAotCompatible(c => c is AmmoCost);
        }

        /// <summary>
        /// Searches in the same order as RetrieveAmmoCost but for any type. When nothing matches,
        /// or Cost is neither T nor combined, the null result is cast to T.
        /// </summary>
        public static T RetrieveFirstCostOfType<T>(this Activity activity)
        {
            if (activity.Cost is T)
            {
                return (T)activity.Cost;
            }

            var combinedActivityCost = activity.Cost as CombinedActivityCost<ActivityParameters>;
            return (T)(object)combinedActivityCost?.FirstOrDefaultAotCompatible(c => c is T);
        }

        public static Activity SetActionTags(this Activity self, params AgentActionTag[] tags)
        {
            // Stores a copy of the passed array, so later changes to the caller's array do not
            // change the activity's tags.
            self.AgentActionTags = tags.ToArray();
            return self;
        }
    }
}
