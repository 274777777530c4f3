/*
 * Bag whose contents live in an ordered list of child bags: it accepts an item if any child would
 * (after the base category and constraint checks), enumerates the children's items in slot order,
 * and reports itself full by slots only when every child is full. Setting MaximumStack or
 * DestroyOnReplace copies the value onto the children present at that moment; bags added later
 * with AddBag keep their own values. Cloning clones each child structurally, so the copy has the
 * same layout with no items.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Attributes;

namespace Dalvevio.GameLogic.Items
{
    public sealed class CompositeBag : ABag
    {
        private readonly List<IBag> mSlots = new List<IBag>();

        public CompositeBag()
        {
        }

        private uint mMaximumStack = uint.MaxValue;

        protected override IEnumerable<IBag> Children
        {
            get { return mSlots; }
        }

        protected override ABag CloneTypeAndSlots()
        {
            var clone = new CompositeBag();
            clone.mSlots.AddRange(mSlots.Select(s => s.CloneStructurally()));
            return clone;
        }

        /// <summary>
        /// Returns null, so constraints on this bag never see an item being displaced.
        /// </summary>
        protected override Item GetItemToBePotentiallyReplacedBy(Item item)
        {
            return null;
        }

        protected override bool DoWouldAcceptItem(Item item)
        {
            return mSlots.Any(s => s.WouldAcceptItem(item));
        }

        /// <summary>
        /// With no children All is true, so an empty composite counts as full while
        /// DoWouldAcceptItem refuses everything.
        /// </summary>
        public override bool IsFullBySlots
        {
            get { return mSlots.All(s => s.IsFull); }
        }

        public override uint MaximumStack
        {
            get { return mMaximumStack; }
            set
            {
                mMaximumStack = value;
                mSlots.Apply(s => s.MaximumStack = mMaximumStack);
            }
        }

        public override bool DestroyOnReplace
        {
            get { return mDestroyOnReplace; }
            set
            {
                mDestroyOnReplace = value;
                mSlots.Apply(s => s.DestroyOnReplace = mDestroyOnReplace);
            }
        }

        public override IEnumerable<Modifier> Modifiers
        {
            get { return mSlots.SelectMany(s => s.Modifiers); }
        }

        private bool mDestroyOnReplace;

        public IList<IBag> Bags
        {
            get { return mSlots.AsReadOnly(); }
        }

        public override void Accept(IBagVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Clear()
        {
            mSlots.Apply(b => b.Clear());
        }

        public void AddBag(IBag slot)
        {
            mSlots.Add(slot);
        }

        public override IEnumerator<Item> GetEnumerator()
        {
            return mSlots.SelectMany(slot => slot).GetEnumerator();
        }
    }
}
