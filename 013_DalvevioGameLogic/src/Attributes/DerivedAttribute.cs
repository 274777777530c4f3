/*
 * An attribute whose base value is a weighted sum of other attributes, looked up by Id in a
 * container. That sum then goes through AnAttribute's shared modifier and cap pipeline. The
 * sources are read on every access, so their changes, including their own modifiers, appear
 * immediately.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Attributes
{
    public class DerivedAttribute : AnAttribute, IDerivedAttribute, IJsonSerializableObject
    {
        #region Constructor
        [UsedImplicitly]
        public static DerivedAttribute CreateForDeserialization()
        {
            return new DerivedAttribute();
        }

        /// <summary>
        /// mDependencies and mAttributeContainer stay null until deserialization assigns them.
        /// </summary>
        private DerivedAttribute()
        {
        }

        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    { "Id", new SerializableMember(this, typeof(ulong), (o, v) => Id = (ulong)v, (o) => Id) },
                    { "Dependencies", new SerializableMember(this, typeof(Dictionary<ulong, float>), (o, v) => mDependencies = (Dictionary<ulong, float>)v, (o) => mDependencies) },
                    { "AttributeContainer", new SerializableMember(this, typeof(IAttributeContainer), (o, v) => mAttributeContainer = (IAttributeContainer)v, (o) => mAttributeContainer) }
                };
        }

        public DerivedAttribute(ulong id, IAttributeContainer attributeContainer)
            : base(id)
        {
            // Uses the AoT-compatible key comparer for ulong keys.
            mDependencies = new Dictionary<ulong, float>(new AotCompatibleComparer<ulong>());
            mAttributeContainer = attributeContainer;
        }
        #endregion

        #region Base method implementations

        protected override float UnmodifiedValue
        {
            // Example: with dependencies {1: 2.0, 2: 0.5}, a value of 10 for attribute 1 and 4 for
            // attribute 2 give 20 + 2 = 22. No dependencies give 0. Dependencies must not form a
            // cycle, since each read recurses into its sources.
            get { return mDependencies.SumAotCompatible(kvp => mAttributeContainer.GetById(kvp.Key).Value * kvp.Value); }
        }
        #endregion


        public void AddDependency(ulong attributeId, float weight)
        {
            // Adding the same attribute Id twice throws, because Dictionary.Add rejects duplicate
            // keys.
            mDependencies.Add(attributeId, weight);
        }

        #region Implementation
        private IDictionary<ulong, float> mDependencies;
        private IAttributeContainer mAttributeContainer;
        #endregion
    }
}
