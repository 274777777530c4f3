/*
 * Float function that clamps each input between a fixed Minimum and the current Value of a
 * reference attribute. It also exposes its members for JSON serialization through a member map.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class AttributeBasedCapValueFunction : IFloatFunction, IIdentifiable, IJsonSerializableObject
    {
        public ValueBasedAttribute ReferenceAttribute { get; set; }
        public float Minimum { get; set; }

        #region IFloatFunction implementation
        public IEnumerable<float> Execute(IEnumerable<float> input)
        {
            // Select is lazy, so each value is clamped only when the caller enumerates, using the
            // attribute's value at that moment.
            return input.Select(Execute);
        }

        public float Execute(float input)
        {
            // The upper bound is read on every call, so the cap follows the attribute. With
            // Minimum 0 and attribute value 50, an input of 70 gives 50 and an input of -5 gives
            // 0.
            return MathExtensions.Clamp(input, Minimum, ReferenceAttribute.Value);
        }
        #endregion

        #region IJsonSerializableObject
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Minimum and Id are mapped with explicit getters and setters. ReferenceAttribute is
            // mapped by property name.
            return new MemberMapBuilder<AttributeBasedCapValueFunction>(this)
                .FloatEntry("Minimum", o => o.Minimum, (o, f) => o.Minimum = f)
                .IntEntry("Id", o => o.Id, (o, u) => o.Id = u)
                .Property("ReferenceAttribute").Build();
        }
        #endregion

        #region IIdentifiable
        public int Id { get; set; }
        /// <summary>
        /// Exposes the int Id through the ulong interface member by casting.
        /// </summary>
        ulong IIdentifiable.Id { get { return (ulong)Id; } }
        #endregion
    }
}
