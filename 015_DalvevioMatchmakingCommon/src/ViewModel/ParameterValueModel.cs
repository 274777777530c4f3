using System;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    /// <summary>
    /// One parameter value with its optional id and index.
    /// </summary>
    public class ParameterValueModel
    {
        public Int64? ParameterValueId { get; set; }
        public String ParameterValueValue { get; set; }
        public Int32? ParameterValueIndex { get; set; }
    }
}
