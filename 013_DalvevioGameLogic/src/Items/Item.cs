/*
 * Concrete item made from an ItemBlueprint: at construction it takes the blueprint's parameters
 * into its own map, its default value, initial condition and a structural clone of the blueprint's
 * bag, and starts with Quantity 1. Category, size, stack limit, binding kind and modifiers are
 * read live from the blueprint, while parameters, value, condition, bound state and quantity
 * belong to the item. Stacking merges another item's quantity into this one when both share a
 * blueprint Id and the sum stays within the stack limit.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Currency;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Parameters;

namespace Dalvevio.GameLogic.Items
{
    public class Item : IModifierProvider, ITradeable, IContainerOfIdentifiables<Parameter>
    {
        public ItemBlueprint Blueprint { get; private set; }
        public float Condition { get; set; }
        public ItemBinding Binding { get { return Blueprint.Binding; } }
        public bool IsBound { get; private set; }
        public Category Category { get { return Blueprint.Category; } }
        public uint MaximumStackSize { get { return Blueprint.MaximumStackSize; } }
        private readonly Dictionary<ulong, Parameter> mParameters = new Dictionary<ulong, Parameter>(new AotCompatibleComparer<ulong>());

        public Item(ItemBlueprint blueprint)
        {
            Blueprint = blueprint;
            // Fills this item's own dictionary, so parameters added to the blueprint later do not
            // appear on this item.
            foreach (var parameter in Blueprint)
                mParameters[parameter.Id] = parameter;
            Value = Blueprint.DefaultValue;
            Condition = Blueprint.InitialCondition;
            Bag = Blueprint.Bag.CloneStructurally();
            Quantity = 1;
        }

        public void Stack(Item rhs)
        {
            Throw.CheckArgument(CanStack(rhs), "Trying to Stack() item while CanStack() returns false for this item.");
            Quantity += rhs.Quantity;
        }

        public void Bind()
        {
            Throw.CheckOperation(!IsBound, "Item is already bound.");
            Throw.CheckOperation(Binding != ItemBinding.NoBind, "Cannot bind if Binding==NoBind.");
            IsBound = true;
        }

        /// <summary>
        /// Example: with MaximumStackSize 5, quantities 3 and 2 stack to 5 but 3 and 3 do not; the
        /// blueprint default of 1 means two fresh items never stack.
        /// </summary>
        public bool CanStack(Item rhs)
        {
            if (Quantity + rhs.Quantity > MaximumStackSize) return false;
            if (Blueprint.Id != rhs.Blueprint.Id) return false;
            return true;
        }
        #region Forwards to Blueprint
        public IEnumerator<Parameter> GetEnumerator()
        {
            return mParameters.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Uses the dictionary indexer, so an unknown id throws KeyNotFoundException; check
        /// DoesContain first.
        /// </summary>
        public Parameter GetById(ulong id)
        {
            return mParameters[id];
        }

        Parameter IContainerOfIdentifiables<Parameter>.this[ulong id]
        {
            get { return this[id]; }
        }

        /// <summary>
        /// An indexer is named Item by default, which would clash with this class's name, hence the
        /// explicit name.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Item")]
        public Parameter this[ulong id]
        {
            get { return GetById(id); }
        }

        public bool DoesContain(ulong id)
        {
            return mParameters.ContainsKey(id);
        }

        public IEnumerable<Modifier> Modifiers
        {
            get { return Blueprint.Modifiers; }
        }
        #endregion
        #region Implementation of ITradeable
        public ulong Id { get; set; }

        public IIdentifiable Owner { get; set; }

        public IBag Bag { get; set; }
        public Money Value { get; set; }
        public float Size { get { return Blueprint.Size; } }
        public uint Quantity { get; private set; }
        #endregion
    }

}
