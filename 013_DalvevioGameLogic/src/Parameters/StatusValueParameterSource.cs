/*
 * Presents status values as parameters, one per definition, valued at the status value's current
 * amount times the weight and rebuilt on every enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Parameters
{
    public class StatusValueParameterSource : AContainerOfIdentifiables<Parameter> {
        public IStatusValueContainer StatusValues { get; set; }
        public List<StatusValueParameterDefinition> StatusValueParameterDefinitions { get; set; }
        /// <summary>
        /// Example: Current 40 with weight 0.25 gives 10. No constructor sets these properties, so
        /// both must be assigned before Source is read.
        /// </summary>
        protected override IEnumerable<Parameter> Source { get { return StatusValueParameterDefinitions.Select(d => new Parameter(d.ParameterId, StatusValues[d.StatusValueId].Current * d.Weight) { Name = d.ParameterName }); } }
    }
}
