/*
 * Negates a single inner entity condition. Enumeration and Add let the condition be written with
 * collection-initializer syntax, and Add throws if a second inner condition is supplied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    [FullSerializer.fsIgnoreIEnumberable]
    public class NotCondition : AnEntityCondition, IEnumerable<AnEntityCondition>, IEnumerable
    {
        public AnEntityCondition InnerCondition { get; set; }

        [UsedImplicitly]
        public NotCondition()
        {
        }

        public IEnumerator<AnEntityCondition> GetEnumerator()
        {
            // Yields exactly one element, which is null if no inner condition has been set yet.
            yield return InnerCondition;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override bool IsFulfilledBy(Gameworld.EntityCalculationParameters context)
        {
            // InnerCondition must be set before evaluation, because it is dereferenced directly.
            return !InnerCondition.IsFulfilledBy(context);
        }

        public void Add(AnEntityCondition condition)
        {
            if (InnerCondition != null) throw new Exception("NotCondition.Add(): Inner condition already set!");
            InnerCondition = condition;
        }
    }
}
