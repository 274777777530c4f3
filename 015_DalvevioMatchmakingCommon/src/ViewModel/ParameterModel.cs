/*
 * A single parameter name and value pair, which can be filled in through the constructor or the
 * setters.
 */
using System;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    public class ParameterModel
    {
        public ParameterModel()
        { }
        public ParameterModel(String parameterName, String value)
        {
            this.ParameterName = parameterName;
            this.Value = value;
        }
        public String ParameterName { get; set; }
        public String Value { get; set; }
    }
}
