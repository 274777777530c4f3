using System;
using Dalvevio.ArtificalIntelligence.QUATAZA.Logic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    /// <summary>
    /// A numeric condition on one state value. Evaluate gives the distance of the value from
    /// meeting the condition: zero (or less) means met, more means further away.
    /// The target is either fixed or worked out per agent.
    /// </summary>
    public abstract class AnAIAgentStateValueCondition : ACondition<AIAgentStateValue, float>
    {
        private readonly Func<IAIAgent, float> mTargetValueFunction;
        private readonly bool mHasFixedTarget;
        private readonly float mFixedTargetValue;

        public AIAgentStateValueDefinition AIAgentStateValueDefinition { get; private set; }

        /// <summary>
        /// Set when the condition only matters to the planner and is not checked again when the
        /// action is executed.
        /// </summary>
        public bool IgnoreInExecution { get; set; }

        /// <summary>
        /// Free text for debugging output, set by the goal builder.
        /// </summary>
        public string Hint { get; set; } = "";

        /// <summary>
        /// Sets Hint and returns this condition, so it can be written inline.
        /// </summary>
        public AnAIAgentStateValueCondition AddHint(string hint)
        {
            Hint = hint;
            return this;
        }

        protected AnAIAgentStateValueCondition(AIAgentStateValueDefinition aiAgentStateValueDefinition)
            : this(aiAgentStateValueDefinition, 0f)
        { }

        protected AnAIAgentStateValueCondition(AIAgentStateValueDefinition aiAgentStateValueDefinition, float targetValue)
            : base()
        {
            AIAgentStateValueDefinition = aiAgentStateValueDefinition;
            mHasFixedTarget = true;
            mFixedTargetValue = targetValue;
            mTargetValueFunction = aiAgent => targetValue;
        }

        protected AnAIAgentStateValueCondition(AIAgentStateValueDefinition aiAgentStateValueDefinition, Func<IAIAgent, float> targetValueFunction)
            : base()
        {
            if (targetValueFunction == null)
            {
                throw new ArgumentNullException(nameof(targetValueFunction));
            }

            AIAgentStateValueDefinition = aiAgentStateValueDefinition;
            mHasFixedTarget = false;
            mTargetValueFunction = targetValueFunction;
        }

        /// <summary>
        /// The value the condition compares against, for the given agent.
        /// </summary>
        public float TargetValue(IAIAgent aiAgent)
        {
            return mTargetValueFunction(aiAgent);
        }

        /// <summary>
        /// Whether this and the other condition can both hold on the same value at once; see
        /// AIAgentStateValueConditionHelper.
        /// </summary>
        public bool CompatibleTo(AnAIAgentStateValueCondition other, IAIAgent aiAgent)
        {
            return AIAgentStateValueConditionHelper.CompatibleTo(this, other, aiAgent);
        }

        protected string ToStringInternal(string comparison)
        {
            string target = mHasFixedTarget ? mFixedTargetValue.ToString() : "<dynamic>";
            return string.Format("{0} {1} {2}", AIAgentStateValueDefinition.DebugName, comparison, target);
        }
    }
}
