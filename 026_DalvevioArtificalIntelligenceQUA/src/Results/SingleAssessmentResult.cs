using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.RoleModifier;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    /// <summary>
    /// Holds the values of one activity assessment, before and after the modifiers are applied.
    /// </summary>
    public class SingleAssessmentResult
    {
        /// <summary>
        /// Not initialised here, so it stays null until someone sets it.
        /// </summary>
        public List<IActivityAssessmentModifier> Modifiers { get; set; }
        public float OriginalWeight { get; set; }
        /// <summary>
        /// Nothing in this class derives ModifiedWeight or WeightedValue from the other values;
        /// whoever fills it must keep them consistent.
        /// </summary>
        public float ModifiedWeight { get; set; }
        public bool Assessed { get; set; }
        public float AssessmentValue { get; set; }
        public float WeightedValue { get; set; }
    }
}
