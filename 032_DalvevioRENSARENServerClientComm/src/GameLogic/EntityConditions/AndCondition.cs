/*
 * Conjunction of entity conditions held in a list, built from constructor arguments or from
 * collection-initializer Add calls that IEnumerable enables. Evaluation walks the list in order
 * and stops at the first failing condition, so later conditions, including any that record failure
 * details, run only when earlier ones pass.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    [FullSerializer.fsIgnoreIEnumberable]
    public class AndCondition : AnEntityCondition, IEnumerable<IEntityCondition>, IEnumerable
    {
        public List<IEntityCondition> Conditions { get; set; } = new List<IEntityCondition>();

        [UsedImplicitly]
        public AndCondition()
        {
        }

        public AndCondition(params IEntityCondition[] conditions)
        {
            Conditions = conditions.ToList();
        }

        public IEnumerator<IEntityCondition> GetEnumerator()
        {
            return Conditions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override bool IsFulfilledBy(EntityCalculationParameters parameters)
        {
            foreach (IEntityCondition condition in Conditions)
            {
                if (!condition.IsFulfilledBy(parameters))
                {
                    return false;
                }
            }

            // Reached when every condition passed or when the list is empty, so an empty
            // AndCondition is fulfilled.
            return true;
        }

        public void Add(params IEntityCondition[] conditions)
        {
            foreach (var condition in conditions)
            {
                Conditions.Add(condition);
            }
        }

        public void Add(IEnumerable<IEntityCondition> conditions)
        {
            // An argument that is both a condition and a sequence of conditions, such as a nested
            // AndCondition, is added as one element instead of being flattened; a null argument
            // adds nothing.
            var single = conditions as IEntityCondition;
            if (single != null)
            {
                Conditions.Add(single);
            }
            else if (conditions != null)
            {
                foreach (var condition in conditions)
                {
                    Conditions.Add(condition);
                }
            }
        }
    }
}
