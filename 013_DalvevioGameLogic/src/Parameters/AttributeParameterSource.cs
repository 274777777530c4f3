/*
 * Presents attributes as parameters: each definition reads one attribute, scales its value by the
 * definition's weight and yields a named parameter under the definition's parameter id. Source is
 * rebuilt on every enumeration, so it follows the attribute container's current values.
 */
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Framework;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.GameLogic.Parameters
{
    public class AttributeParameterSource : AContainerOfIdentifiables<Parameter>
    {
        public IAttributeContainer Attributes { get; set; }
        public List<AttributeParameterDefinition> AttributeParameterDefinitions { get; set; }

        public AttributeParameterSource() :
            this(new AttributeContainer(), new List<AttributeParameterDefinition>())
        {

        }

        public AttributeParameterSource(IAttributeContainer attributes, List<AttributeParameterDefinition> attributeParameterDefinitions)
        {
            AttributeParameterDefinitions = attributeParameterDefinitions;
            Attributes = attributes;
        }

        protected override IEnumerable<Parameter> Source
        {
            get
            {
                // Example: attribute value 10 with weight 0.5 yields a parameter valued 5, named
                // after the definition.
                return AttributeParameterDefinitions.Select(apd => new Parameter(apd.ParameterId, Attributes[apd.AttributeId].Value * apd.Weight) { Name = apd.ParameterName });
            }
        }
    }
}
