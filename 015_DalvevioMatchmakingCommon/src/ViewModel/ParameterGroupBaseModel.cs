/*
 * Identifies one parameter by index, name and numeric id, with its value type stored as a plain
 * integer.
 */
using System;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    public class ParameterGroupBaseModel
    {
        public Int32 ParameterIndex { get; set; }

        public String ParameterName { get; set; }

        public Int32 ParameterValueType { get; set; }
        public Int64 ParameterId { get; set; }
    }
}
