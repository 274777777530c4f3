/*
 * Describes how one status value is turned into a parameter: which status value to read, which
 * parameter id and name to produce, and a weight multiplied into its current value.
 */
using System;

namespace Dalvevio.GameLogic.Parameters 
{
    public class StatusValueParameterDefinition
    {
        public UInt64 StatusValueId { get; set; }
        public UInt64 ParameterId { get; set; }
        public string ParameterName { get; set; }

        public Single Weight { get; set; }

        /// <summary>
        /// The default weight of 1 passes the current value through unchanged.
        /// </summary>
        public StatusValueParameterDefinition()
        {
            Weight = 1.0f;
        }

        public StatusValueParameterDefinition(ulong statusValueId, ulong parameterId, string parameterName, float weight = 1.0f)
        {
            StatusValueId = statusValueId;
            ParameterId = parameterId;
            ParameterName = parameterName;
            Weight = weight;
        }
    }
}
