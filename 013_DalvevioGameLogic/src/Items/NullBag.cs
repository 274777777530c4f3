/*
 * Null-object bag shared through a single instance: it holds nothing, accepts nothing, reports
 * itself empty yet full, ignores every setter and Add, and clones to itself. Blueprints and
 * ItemRouter start from it, so callers such as ItemRouter test IsNull, and visitors still get a
 * Visit call for it.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Attributes;

namespace Dalvevio.GameLogic.Items
{
    public class NullBag : IBag
    {
        private NullBag()
        {
        }

        public static NullBag Instance { get; private set; }

        static NullBag()
        {
            Instance = new NullBag();
        }

        public IEnumerator<Item> GetEnumerator()
        {
            yield break;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool CanBeUsedAsAutoRoutingTarget { get { return false; } set { } }
        public IEnumerable<Category> AcceptedCategories { get { yield break; } }
        public uint Size { get { return 0; } }
        public bool CanFitItem(Item item)
        {
            return false;
        }
        public bool WouldAcceptItem(Item item)
        {
            return false;
        }

        /// <summary>
        /// Returns a fresh no-op on each read; assigning a callback has no effect.
        /// </summary>
        public Action<Item> OnItemReplaced { get { return Null.Action<Item>(); } set { } }

        public void Accept(IBagVisitor visitor)
        {
            visitor.Visit(this);
        }

        public bool IsNull { get { return true; } }
        public void Clear()
        {
        }

        public bool HasItem(ItemBlueprint blueprint, uint quantity)
        {
            return false;
        }

        public uint MaximumSize { get { return 0; } set { } }
        public uint MaximumStack { get { return 0; } set { }}
        public bool DestroyOnReplace { get { return false; } set { } }

        public void AcceptCategory(Category category)
        {
        }

        public void AddConstraint(Func<IEnumerable<Item>, Item, Item, bool> constraint)
        {
        }

        public IEnumerable<Func<IEnumerable<Item>, Item, Item, bool>> Constraints { get { yield break; } }

        /// <summary>
        /// Unlike ABag.Add, refusing here does not throw; the item is silently dropped.
        /// </summary>
        public void Add(Item item)
        {
        }
        public bool IsFull{ get { return true; } }
        public bool IsFullBySlots { get { return true; } }
        public bool IsFullBySize { get { return true; } }

        /// <summary>
        /// Returning the same instance means an Item built from a blueprint without a bag stays on
        /// the shared instance.
        /// </summary>
        public IBag CloneStructurally()
        {
            return this;
        }

        public IEnumerable<Modifier> Modifiers { get { yield break; } }
    }
}
