/*
 * Visitor that picks a SingleSlotBag for one item and adds it there. FindTarget walks the tree:
 * composites pass the walk to each child, an accepting single slot becomes a candidate, and a slot
 * that refuses is searched through the bag of the item it holds if that bag would accept.
 * Candidates are scored and the lowest score wins. Route reuses an earlier target and searches
 * only when none is set.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Parameters;

namespace Dalvevio.GameLogic.Items
{
    public class ItemRouter : IBagVisitor
    {
        private readonly Item mItem;
        private readonly IBag mRootBag;

        public IBag TargetBag { get; private set; }
        public bool HasTarget { get { return !TargetBag.IsNull; } }
        private readonly HashSet<SingleSlotBag> mPossibleTargets = new HashSet<SingleSlotBag>();
        public ItemRouter(IBag rootBag, Item item)
        {
            mRootBag = rootBag;
            mItem = item;
            TargetBag = NullBag.Instance;
        }

        public void FindTarget()
        {
            mPossibleTargets.Clear();
            mRootBag.Accept(this);
            PickBestBag(mPossibleTargets);
        }

        public void Route()
        {
            if (TargetBag.IsNull)
                FindTarget();
            if (TargetBag.IsNull)
                throw new ItemCouldNotBeAddedException("No route was found");
            TargetBag.Add(mItem);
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
            if (bag.WouldAcceptItem(mItem))
            {
                mPossibleTargets.Add(bag);
                return;
            }
            GetItemBags(bag).Apply(b => b.Accept(this));
        }

        private IEnumerable<IBag> GetItemBags(IEnumerable<Item> bag)
        {
            var item = bag.FirstOrDefaultAotCompatible();
            if (item != null)
            {
                var itemBag = item.Bag;
                if (!itemBag.IsNull && itemBag.WouldAcceptItem(mItem))
                    yield return itemBag;
            }
        }

        /// <summary>
        /// Score is the closest category distance minus ten per unit already in the slot, lower
        /// being better: a Sword (under Weapons) into a Weapons slot holding 3 scores 1 - 30 = -29,
        /// beating an empty Root slot at 2 - 0 = 2.
        /// </summary>
        private int GetScoreForSlot(IBag bag)
        {
            var score = bag.AcceptedCategories.MinAotCompatible(c => mItem.Category.GetDistanceFrom(c));
            var stackingQuality = GetStackingScore(bag);
            return score - 10*stackingQuality;
        }

        private int GetStackingScore(IEnumerable<Item> bag)
        {
            var slot = bag.FirstOrDefaultAotCompatible();
            return slot == null ? 0 : (int) slot.Quantity;
        }

        /// <summary>
        /// TargetBag only changes when a best bag is returned, so a search that finds nothing keeps
        /// any previous target.
        /// </summary>
        private void PickBestBag(IEnumerable<SingleSlotBag> availableBags)
        {
            var bestContainer = availableBags.MinElement(GetScoreForSlot);
             if (bestContainer != null)
                 TargetBag = bestContainer;
        }
    }
}
