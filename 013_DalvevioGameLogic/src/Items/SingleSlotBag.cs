/*
 * Bag holding at most one Item object, which may be a stack. It accepts an item when it fits by
 * size and either the slot is empty, the incoming item stacks onto the current one, or
 * DestroyOnReplace lets it displace the current one; the displaced item goes to OnItemReplaced.
 * Clearing simply forgets the held item.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Attributes;

namespace Dalvevio.GameLogic.Items
{
    public sealed class SingleSlotBag : ABag
    {
        public SingleSlotBag()
        {
            MaximumStack = uint.MaxValue;
        }

        protected override IEnumerable<IBag> Children
        {
            get { yield break; }
        }

        protected override ABag CloneTypeAndSlots()
        {
            return new SingleSlotBag();
        }

        protected override bool DoWouldAcceptItem(Item item)
        {
            if (!CanFitItem(item))
                return false;
            if (!CanTakeItemBySlot(item))
                return false;
            return true;
        }

        /// <summary>
        /// Example: holding 3 arrows with a blueprint stack limit of 10, adding 4 arrows stacks
        /// into the held object (now 7) and the incoming object is not kept; adding 5 more fails
        /// CanStack, so it replaces the stack only if DestroyOnReplace is set, else Add throws.
        /// </summary>
        protected override void DoAdd(Item item)
        {
            ThrowIfNot(WouldAcceptItem(item), "Check WouldAcceptItem before adding items.");
            if (mItem == null)
                mItem = item;
            else
            {
                if (CanStackItem(item))
                    mItem.Stack(item);
                else
                {
                    OnItemReplaced(mItem);
                    mItem = item;
                }
            }
        }

        protected override Item GetItemToBePotentiallyReplacedBy(Item item)
        {
            return mItem;
        }

        public override IEnumerable<Modifier> Modifiers
        {
            get { return mItem != null ? mItem.Modifiers : Null.Enumerable<Modifier>(); }
        }

        public override bool IsFullBySlots
        {
            get { return null != mItem; }
        }

        public override uint MaximumStack { get; set; }

        public override void Clear()
        {
            mItem = null;
        }

        public override bool DestroyOnReplace { get; set; }

        public override void Accept(IBagVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Short-circuit order matters: CanStackItem dereferences the held item and is reached only
        /// when the slot is full.
        /// </summary>
        private bool CanTakeItemBySlot(Item item)
        {
            return DestroyOnReplace || !IsFullBySlots || CanStackItem(item);
        }

        private bool CanStackItem(Item item)
        {
            return mItem.CanStack(item);
        }

        public override IEnumerator<Item> GetEnumerator()
        {
            if (mItem != null)
                yield return mItem;
        }

        private Item mItem;
    }
}
