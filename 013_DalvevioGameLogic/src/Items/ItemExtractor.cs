/*
 * Visitor that searches a bag tree depth-first in slot order, and removes and returns the first
 * single-slot item matching the predicate, or null. It does not look inside the bags carried by
 * items. Extract resets the shared result and predicate fields before each walk; once a match is
 * found, later slots are skipped.
 */
using System;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.GameLogic.Items
{
    public class ItemExtractor : IBagVisitor
    {
        private readonly IBag mRootBag;
        public ItemExtractor(IBag rootBag)
        {
            mRootBag = rootBag;
        }

        private Item mResult;
        private Predicate<Item> mPredicate;
        public Item Extract(Predicate<Item> predicate)
        {
            mResult = null;
            mPredicate = predicate;
            mRootBag.Accept(this);
            return mResult;
        }

        void IBagVisitor.Visit(CompositeBag bag)
        {
            bag.Bags.Apply(b => b.Accept(this));
        }

        void IBagVisitor.Visit(NullBag bag)
        {
        }

        void IBagVisitor.Visit(SingleSlotBag bag)
        {
            if (mResult != null)
                return;

            var item = bag.FirstOrDefaultAotCompatible();
            if (item == null || !mPredicate(item))
                return;

            mResult = item;
            // Clear drops the whole stack, so the returned item keeps its full Quantity.
            bag.Clear();
        }
    }
}
