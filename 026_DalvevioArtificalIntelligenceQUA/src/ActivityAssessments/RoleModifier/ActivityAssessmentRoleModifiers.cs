/*
 * Role modifiers tie an AIAgentRole to a rule that maps an original weight to a new one: multiply
 * by a factor, add a value, replace it with a fixed value, or pass it through unchanged. Each
 * configured modifier copies its number into DebugValue at construction, so the setting can be
 * read through the base type without knowing the subclass.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.RoleModifier {
    public class ActivityAssessmentRoleFactorModifier : AnActivityAssessmentRoleModifier {
        private readonly float mWeightFactor;

        public ActivityAssessmentRoleFactorModifier (AIAgentRole role, float weightFactor) : base (role) {
            mWeightFactor = weightFactor;
            DebugValue.Value = mWeightFactor;
        }

        public override float Apply (float originalWeight) {
            // A factor of 2 turns 0.4 into 0.8; a factor of 0 zeroes any weight.
            return originalWeight * mWeightFactor;
        }
    }

    public class ActivityAssessmentRoleValueModifier : AnActivityAssessmentRoleModifier {

        private float mWeightModifier;

        public ActivityAssessmentRoleValueModifier (AIAgentRole role, float weightModifier) : base (role) {
            mWeightModifier = weightModifier;
            DebugValue.Value = mWeightModifier;
        }

        public override float Apply (float originalWeight) {
            // Adds rather than scales, so a modifier of 0.1 turns 0.4 into 0.5 and can also raise
            // a zero weight.
            return originalWeight + mWeightModifier;
        }
    }

    public class ActivityAssessmentRoleModifierDebugValue {
        public float Value {
            get; set;
        }
    }

    public abstract class AnActivityAssessmentRoleModifier : IActivityAssessmentRoleModifier, IActivityAssessmentModifier {
        /// <summary>
        /// Holds the configured number for inspection only; Apply reads the private field, not this
        /// value.
        /// </summary>
        public ActivityAssessmentRoleModifierDebugValue DebugValue { get; } = new ActivityAssessmentRoleModifierDebugValue ();

        protected AnActivityAssessmentRoleModifier (AIAgentRole role) {
            Role = role;
        }
        public AIAgentRole Role {
            get;
        }

        public abstract float Apply (float originalWeight);
    }

    public class ActivityAssessmentRoleOverrideModifier : AnActivityAssessmentRoleModifier {
        private readonly float mWeightOverride;

        public ActivityAssessmentRoleOverrideModifier (AIAgentRole role, float weightOverride) : base (role) {
            mWeightOverride = weightOverride;
            DebugValue.Value = mWeightOverride;
        }

        public override float Apply (float originalWeight) {
            return mWeightOverride;
        }
    }

    public class ActivityAssessmentNullRoleModifier : AnActivityAssessmentRoleModifier {

        public ActivityAssessmentNullRoleModifier () : base (AIAgentRoles.NO_ROLE) { }
        public override float Apply (float originalWeight) {
            return originalWeight;
        }

        /// <summary>
        /// A single shared pass-through modifier bound to AIAgentRoles.NO_ROLE, for callers that
        /// need a modifier that changes nothing.
        /// </summary>
        public static ActivityAssessmentNullRoleModifier Instance = new ActivityAssessmentNullRoleModifier ();
    }
}
