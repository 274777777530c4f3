/*
 * Command-type modifiers pair an AISquadCommandType with a rule that maps an original weight to a
 * new one; the override variant discards its input.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.RoleModifier;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.CommandTypeModifiers {

    public class ActivityAssessmentCommandTypeOverrideModifier : AnActivityAssessmentCommandTypeModifier {
        private readonly float mWeightedOverride;

        public ActivityAssessmentCommandTypeOverrideModifier (AISquadCommandType commandType, float weightedOverride) : base(commandType) {
            mWeightedOverride = weightedOverride;
        }

        /// <summary>
        /// Returns the configured value whatever the input, e.g. an override of 0.5 turns 3 into
        /// 0.5.
        /// </summary>
        public override float Apply (float originalWeight) {
            return mWeightedOverride;
        }
    }
    public abstract class AnActivityAssessmentCommandTypeModifier : IActivityAssessmentCommandTypeModifier, IActivityAssessmentModifier {
        protected AnActivityAssessmentCommandTypeModifier (AISquadCommandType commandType) {
            CommandType = commandType;
        }

        public AISquadCommandType CommandType { get; }
        public abstract float Apply (float originalWeight);
    }
}
