/*
 * Input-to-output value table for one output parameter id, read by ParameterFunction through its
 * lookup strategy.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.GameLogic.Parameters
{
    public class OutputParameterTable
    {
        public UInt64 ParameterId { get; set; }
        public Dictionary<float, float> Table { get; set; }
    }
}
