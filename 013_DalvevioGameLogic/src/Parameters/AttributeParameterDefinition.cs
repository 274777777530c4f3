/*
 * Describes how one attribute is turned into a parameter: which attribute to read, which parameter
 * id and name to produce, and a weight multiplied into the attribute's value.
 */
using System;

namespace Dalvevio.GameLogic.Parameters
{
    public class AttributeParameterDefinition
    {
        public UInt64 AttributeId { get; set; }
        public UInt64 ParameterId { get; set; }
        public string ParameterName { get; set; }

        public Single Weight { get; set; }

        /// <summary>
        /// The default weight of 1 passes the attribute value through unchanged when no weight is
        /// given.
        /// </summary>
        public AttributeParameterDefinition()
        {
            Weight = 1.0f;
        }

        public AttributeParameterDefinition(UInt64 attributeId, UInt64 parameterId, string parameterName, Single weight = 1.0f)
        {
            AttributeId = attributeId;
            ParameterId = parameterId;
            ParameterName = parameterName;
            Weight = weight;
        }
    }
}
