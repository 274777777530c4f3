/*
 * Disjunction of entity conditions that passes when any listed condition passes. It is built with
 * collection-initializer Add calls, which the non-generic IEnumerable makes possible.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    [FullSerializer.fsIgnoreIEnumberable]
    public class OrCondition : AnEntityCondition, IEnumerable
    {
        public List<AnEntityCondition> Conditions { get; set; } = new List<AnEntityCondition>();

        [UsedImplicitly]
        public OrCondition()
        {
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Conditions.GetEnumerator();
        }

        public override bool IsFulfilledBy(Gameworld.EntityCalculationParameters context)
        {
            // Any stops at the first passing condition, so later ones are not evaluated, and an
            // empty list yields false.
            return Conditions.Any(a => a.IsFulfilledBy(context));
        }

        public void Add(AnEntityCondition condition)
        {
            Conditions.Add(condition);
        }
    }
}
