/*
 * Combines item slot conditions with a logical AND. Because it implements IEnumerable and has Add
 * methods, it can be filled with C# collection-initializer syntax.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ItemConditions
{
    [FullSerializer.fsIgnoreIEnumberable]
    public class ItemAndCondition : IItemSlotCondition, IEnumerable<IItemSlotCondition>
    {
        public bool IsFulfilledBy(ItemSlotContext context)
        {
            // LINQ All stops at the first condition that fails, so later conditions are not
            // evaluated. An empty list returns true.
            return Conditions.All(c => c.IsFulfilledBy(context));
        }

        public IEnumerator<IItemSlotCondition> GetEnumerator()
        {
            return Conditions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Appends in argument order, which is the order All evaluates them in.
        /// </summary>
        public void Add(params IItemSlotCondition[] conditions)
        {
            foreach (var c in conditions) { Conditions.Add(c); }
        }

        public void Add(IEnumerable<IItemSlotCondition> conditions)
        {
            // A null sequence adds nothing.
            if (conditions != null)
            {
                foreach (var c in conditions) { Conditions.Add(c); }
            }
        }

        /// <summary>
        /// Starts as an empty list, so a new instance is fulfilled by every context.
        /// </summary>
        public List<IItemSlotCondition> Conditions { get; set; } = new List<IItemSlotCondition>();
    }
}
