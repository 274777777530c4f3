namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    /// <summary>
    /// Readable names for the flag-like state values (0 = no, 1 = yes) used in action and goal
    /// definitions.
    /// </summary>
    public static class AIAgentStateValueDefinitionExtensions
    {
        /// <summary>
        /// A condition met when the value equals 1.
        /// </summary>
        public static AnAIAgentStateValueCondition IsOne(this AIAgentStateValueDefinition definition)
        {
            return new AIAgentStateValueEqualTo(definition, 1f);
        }

        /// <summary>
        /// A condition met when the value equals 0.
        /// </summary>
        public static AnAIAgentStateValueCondition IsZero(this AIAgentStateValueDefinition definition)
        {
            return new AIAgentStateValueEqualTo(definition, 0f);
        }

        /// <summary>
        /// A condition met when the value equals -1.
        /// </summary>
        public static AnAIAgentStateValueCondition IsMinusOne(this AIAgentStateValueDefinition definition)
        {
            return new AIAgentStateValueEqualTo(definition, -1f);
        }

        /// <summary>
        /// An effect that replaces the value, the same as definition | value.
        /// </summary>
        public static AIAgentStateValueEffect SetTo(this AIAgentStateValueDefinition definition, float value)
        {
            return definition | value;
        }
    }
}
