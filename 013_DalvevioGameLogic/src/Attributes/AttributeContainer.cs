/*
 * Keeps attributes keyed by Id and forwards every modifier or provider attach and detach to each
 * attribute present at the time of the call. Attributes added later do not receive modifiers
 * attached earlier. Base values can be set or increased only on value-based attributes. The class
 * serializes as a single "Attributes" member that reuses the dictionary member built by the base
 * container.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Attributes
{
    public class AttributeContainer : ADictionaryContainerOfIdentifiables<IAttribute>, IAttributeContainer, IJsonSerializableObject
    {
        #region IJsonSerializableObject members
        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    { "Attributes", SerializableValuesMember }
                };
        }
        #endregion
        
        #region Public interface

        public IDictionary<AotValueTypeWrapper<ulong>, IAttribute> Attributes
        {
            get { return Dictionary; }
        }

        #region Implementation of IModifierProvider

        public void Attach(IModifierProvider modifierProvider)
        {
            // Broadcasting to all attributes is fine, because each attribute filters modifiers by
            // target Id when it computes its value.
            Attributes.Values.Apply(a => a.Attach(modifierProvider));
        }

        public void Detach(IModifierProvider modifierProvider)
        {
            Attributes.Values.Apply(a => a.Detach(modifierProvider));
        }

        #endregion
        #region Implementation of IModifierCollection

        public void Attach(Modifier modifier)
        {
            Attributes.Values.Apply(a => a.Attach(modifier));
        }

        public void Detach(Modifier modifier)
        {
            Attributes.Values.Apply(a => a.Detach(modifier));
        }

        #endregion
        #region Implementation of IAttributeContainer

        /// <summary>
        /// Set can lower the base value; only Increase restricts the direction of change.
        /// </summary>
        public void Set(ulong attributeId, float newBaseValue)
        {
            GetValueBasedAttribute(attributeId).ValueBase = newBaseValue;
        }

        public void Increase(ulong attributeId, float delta)
        {
            // Delta must be strictly positive, so a delta of zero is rejected as well.
            Throw.CheckArgument(delta > 0, "You must not decrease base attributes. For temporary changes use modifiers.");
            GetValueBasedAttribute(attributeId).ValueBase += delta;
        }

        #endregion
        #endregion

        #region Helper methods

        private ValueBasedAttribute GetValueBasedAttribute(ulong attributeId)
        {
            // An unknown Id throws from the dictionary indexer. A derived attribute fails the cast
            // and is then rejected by the check below.
            var attribute = Attributes[attributeId] as ValueBasedAttribute;
            Throw.CheckArgument(null != attribute, "Can only set base value for ValueBasedAttributes");
            return attribute;
        }

        #endregion

    }
}
