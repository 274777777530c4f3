/*
 * Template that items are built from: it holds identity, category, size, stack limit, binding,
 * condition and value defaults, a template bag, parameters keyed by Id and a modifier list.
 * Defaults put a new blueprint under Root with a NullBag, full condition, size 1 and stacking
 * limited to one. Item copies the parameter map when constructed but reads Modifiers straight from
 * here, so modifiers added later reach existing items while later parameters do not.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Currency;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Parameters;

namespace Dalvevio.GameLogic.Items
{
    public class ItemBlueprint : IIdentifiable, IModifierProvider,
        IAppendableContainerOfIdentifiables<Parameter>
    {
        public ItemBlueprint(ulong id)
        {
            Id = id;
            Bag = NullBag.Instance;
            Category = Category.Root;
            InitialCondition = 1.0f;
            MaximumStackSize = 1;
            Size = 1;
        }

        public ItemBinding Binding { get; set; }
        public float InitialCondition { get; set; }
        public uint MaximumStackSize { get; set; }
        public Category Category { get; set; }
        public Money DefaultValue { get; set; }
        public uint Size { get; set; }
        /// <summary>
        /// Each Item gets a structural clone of this bag, so items share its layout and rules but
        /// not its contents.
        /// </summary>
        public IBag Bag { get; set; }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate Id; use AddOrReplace to
        /// overwrite.
        /// </summary>
        public void Add(Parameter rhs)
        {
            mParameters.Add(rhs.Id, rhs);
        }

        public void AddMany(IEnumerable<Parameter> rhs)
        {
            rhs.Apply(Add);
        }

        public void AddOrReplace(Parameter rhs)
        {
            Set(rhs);
        }

        public void AddOrReplaceMany(IEnumerable<Parameter> rhs)
        {
            rhs.Apply(Set);
        }

        public IEnumerator<Parameter> GetEnumerator()
        {
            return mParameters.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown id.
        /// </summary>
        public Parameter GetById(ulong id)
        {
            return mParameters[id];
        }

        public Parameter this[ulong id]
        {
            get { return GetById(id); }
        }

        public bool DoesContain(ulong id)
        {
            return mParameters.ContainsKey(id);
        }

        public ulong Id { get; private set; }
        public IEnumerable<Modifier> Modifiers { get { return mModifiers; } }
        public void AddModifier(Modifier modifier)
        {
            mModifiers.Add(modifier);
        }

        private readonly List<Modifier> mModifiers = new List<Modifier>();
        private readonly Dictionary<ulong, Parameter> mParameters = new Dictionary<ulong, Parameter>(new AotCompatibleComparer<ulong>());

        private void Set(Parameter rhs)
        {
            mParameters[rhs.Id] = rhs;
        }
    }
}
