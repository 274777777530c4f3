/*
 * Common base for bags: it keeps the rules that decide whether an item may enter (accepted
 * categories, caller-supplied constraint delegates, a size limit) and leaves storage, slot layout
 * and replacement to subclasses. Add runs WouldAcceptItem, which checks constraints, then
 * category, then the subclass's DoWouldAcceptItem, and only then calls DoAdd. CloneStructurally
 * asks the subclass for a fresh shell through CloneTypeAndSlots and copies these rules onto it,
 * but not the contents. AcceptCategory narrows the category set and passes the same call down to
 * every child bag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Items
{
    public abstract class ABag : IBag
    {
        protected abstract IEnumerable<IBag> Children { get; }
        protected abstract ABag CloneTypeAndSlots();
        protected abstract Item GetItemToBePotentiallyReplacedBy(Item item);
        protected abstract bool DoWouldAcceptItem(Item item);
        public abstract bool IsFullBySlots { get; }
        public abstract uint MaximumStack { get; set; }

        public abstract void Accept(IBagVisitor visitor);
        public abstract void Clear();
        public abstract bool DestroyOnReplace { get; set; }
        public abstract IEnumerator<Item> GetEnumerator();

        public abstract IEnumerable<Modifier> Modifiers { get; }

        /// <summary>
        /// Constraints get the bag's current contents, the candidate, and the item it would
        /// displace; the displaced item is passed only when DestroyOnReplace is set, otherwise
        /// null. With no constraints registered, All returns true.
        /// </summary>
        private bool DoesPassConstraints(Item item)
        {
            var itemsAlreadyPresent = this;
            var itemToBeAdded = item;
            var itemToBeReplaced = DestroyOnReplace? GetItemToBePotentiallyReplacedBy(item) : null;
            return mConstraints.All(p => p(itemsAlreadyPresent, itemToBeAdded, itemToBeReplaced));
        }

        /// <summary>
        /// Passes when the category equals or descends from any accepted category; with the default
        /// set of just Root, every category chained to Root passes.
        /// </summary>
        private bool DoesAcceptCategory(Category category)
        {
            return mAcceptedCategories.Any(category.IsDescendantOf);
        }

        private readonly HashSet<Category> mAcceptedCategories = new HashSet<Category>();
        private readonly HashSet<Func<IEnumerable<Item>, Item, Item, bool>> mConstraints = new HashSet<Func<IEnumerable<Item>, Item, Item, bool>>();

        protected ABag()
        {
            CanBeUsedAsAutoRoutingTarget = true;
            mAcceptedCategories.Add(Category.Root);
            MaximumSize = uint.MaxValue;
            OnItemReplaced = Null.Action<Item>();
        }
        protected virtual void DoAdd(Item item)
        {
        }

        public bool IsFullBySize { get { return Size >= MaximumSize; } }

        public IBag CloneStructurally()
        {
            var clone = CloneTypeAndSlots();
            clone.mAcceptedCategories.Clear();
            clone.mAcceptedCategories.AddMany(mAcceptedCategories);
            clone.mConstraints.Clear();
            clone.mConstraints.AddMany(mConstraints);
            clone.MaximumSize = MaximumSize;
            clone.MaximumStack = MaximumStack;
            clone.DestroyOnReplace = DestroyOnReplace;
            clone.CanBeUsedAsAutoRoutingTarget = CanBeUsedAsAutoRoutingTarget;
            return clone;
        }

        public bool CanBeUsedAsAutoRoutingTarget { get; set; }
        public IEnumerable<Category> AcceptedCategories { get { return mAcceptedCategories; } }

        public uint MaximumSize { get; set; }

        /// <summary>
        /// Sums each enumerated item's Size; a stack contributes its blueprint Size once, whatever
        /// its Quantity.
        /// </summary>
        public uint Size { get { return (uint)AoTLinqExtension.SumAotCompatible(this, i => i.Size); } }

        /// <summary>
        /// Example: Size 8, MaximumSize 10 and an item of Size 2 give 10 &lt;= 10, so it fits.
        /// </summary>
        public bool CanFitItem(Item item)
        {
            return Size + item.Size <= MaximumSize;
        }
        public bool WouldAcceptItem(Item item)
        {
            if (!DoesPassConstraints(item))
                return false;
            if (!DoesAcceptCategory(item.Category))
                return false;
            return DoWouldAcceptItem(item);
        }

        public Action<Item> OnItemReplaced { get; set; }

        public bool IsNull { get { return false; } }

        /// <summary>
        /// Counts matching entries, not their Quantity, so a single stack of five counts as one; a
        /// quantity of zero always returns true.
        /// </summary>
        public bool HasItem(ItemBlueprint blueprint, uint quantity)
        {
            return this.Count(i => i.Blueprint.Id == blueprint.Id) >= quantity;
        }

        /// <summary>
        /// Example: from {Root}, accepting Weapons (a child of Root) removes Root, since Weapons
        /// descends from it, leaving {Weapons}; adding sibling Armor gives {Weapons, Armor};
        /// accepting Root afterwards throws, because Weapons descends from Root.
        /// </summary>
        public void AcceptCategory(Category category)
        {
            Throw.CheckOperation(!mAcceptedCategories.Any(c => c.IsDescendantOf(category)),
                "Must not add a Category more general than others already added.");
            mAcceptedCategories.RemoveWhere(category.IsDescendantOf);
            mAcceptedCategories.Add(category);
            Children.Apply(c => c.AcceptCategory(category));
        }

        public void AddConstraint(Func<IEnumerable<Item>, Item, Item, bool> constraint)
        {
            mConstraints.Add(constraint);
        }

        public IEnumerable<Func<IEnumerable<Item>, Item, Item, bool>> Constraints
        {
            get { return mConstraints; }
        }

        public void Add(Item item)
        {
            ThrowIfNot(WouldAcceptItem(item), "Item did not pass constraint");
            DoAdd(item);
        }

        public bool IsFull
        {
            get { return IsFullBySize || IsFullBySlots; }
        }
        protected static void ThrowIfNot(bool condition, string reason)
        {
            if(!condition)
                throw new ItemCouldNotBeAddedException(reason);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
