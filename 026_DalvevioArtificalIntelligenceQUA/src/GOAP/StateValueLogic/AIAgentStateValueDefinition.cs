/*
 * Identifies one kind of agent state value by instance and is the base of a small expression
 * syntax for GOAP. The operators +, -, *, /, | and ! turn a definition and a number into an
 * AIAgentStateValueEffect that pairs the definition with a calculation. The operators <=, >=, <, >
 * and == with a number or function build condition objects instead. Between two definitions, ==
 * and != test reference identity and Equals follows them, so the name serves only for display and
 * hashing.
 */
using System;
using Dalvevio.ArtificalIntelligence.QUATAZA.AgentStateValueCalculations;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    public class AIAgentStateValueDefinition
    {
        private const string NO_NAME = "<UNNAMEDSTATEVALUEDEFINITION>";

        public string DebugName { get; private set; }

        public AIAgentStateValueDefinition(
            // ReSharper disable once InconsistentNaming
            string debugName = NO_NAME)
        {
            // An explicit null still falls back to the placeholder, so DebugName is never null and
            // GetHashCode cannot fail on it.
            DebugName = debugName ?? NO_NAME;
        }

        public override string ToString()
        {
            return string.Format("AIAgentStatusValueDefinition [{0}]", DebugName);
        }

        #region Operators for GOAP on AIAgentStateValueDefinition

        /// <summary>
        /// Every effect operator goes through this helper, so each effect carries the definition it
        /// may be applied to.
        /// </summary>
        private static AIAgentStateValueEffect GetStateValueEffect(AIAgentStateValueDefinition definition, AnAIAgentStateValueCalculation stateValueCalculation)
        {
            return new AIAgentStateValueEffect
            {
                AIAgentStateValueDefinition = definition,
                AIAgentStateValueCalculation = stateValueCalculation
            };
        }

        public static AIAgentStateValueEffect operator +(AIAgentStateValueDefinition definition,
            float modification)
        {
            return GetStateValueEffect(definition, new AIAgentStateValueModifyByValueCalculation(modification));
        }

        /// <summary>
        /// Subtraction reuses the add-by-value calculation with the amount negated, so "def - 3"
        /// adds -3.
        /// </summary>
        public static AIAgentStateValueEffect operator -(AIAgentStateValueDefinition definition,
            float modification)
        {
            return GetStateValueEffect(definition, new AIAgentStateValueModifyByValueCalculation(-modification));
        }

        public static AIAgentStateValueEffect operator *(AIAgentStateValueDefinition definition,
            float modification)
        {
            return GetStateValueEffect(definition, new AIAgentStateValueModifyByFactorCalculation(modification));
        }

        /// <summary>
        /// Division reuses the factor calculation with the reciprocal, so "def / 4" multiplies by
        /// 0.25.
        /// </summary>
        public static AIAgentStateValueEffect operator /(AIAgentStateValueDefinition definition,
            float modification)
        {
            return GetStateValueEffect(definition, new AIAgentStateValueModifyByFactorCalculation(1 / modification));
        }

        /// <summary>
        /// The pipe operator means "set to", so "def | 5" yields an effect that replaces the value
        /// with 5.
        /// </summary>
        public static AIAgentStateValueEffect operator |(AIAgentStateValueDefinition definition,
            float targetValue)
        {
            return GetStateValueEffect(definition, new AIAgentStateValueSetToValueCalculation(targetValue));
        }

        /// <summary>
        /// Unary ! pairs the definition with the shared identity calculation, which yields an
        /// effect that is tied to this definition.
        /// </summary>
        public static AIAgentStateValueEffect operator !(AIAgentStateValueDefinition definition)
        {
            return GetStateValueEffect(definition, AIAgentStateValueIdentityCalculation.Instance);
        }

        /// <summary>
        /// Comparison operators build conditions rather than bools, and the right operand's type
        /// picks the overload: "def &lt;= 5f" gives an AtMost condition.
        /// </summary>
        public static AnAIAgentStateValueCondition operator <=(AIAgentStateValueDefinition definition,
            float targetValue)
        {
            return new AIAgentStateValueAtMost(definition, targetValue);
        }

        public static AnAIAgentStateValueCondition operator <=(AIAgentStateValueDefinition definition,
            Func<IAIAgent, float> targetValueFunction)
        {
            return new AIAgentStateValueAtMost(definition, targetValueFunction);
        }

        public static AnAIAgentStateValueCondition operator >=(AIAgentStateValueDefinition definition,
            float targetValue)
        {
            return new AIAgentStateValueAtLeast(definition, targetValue);
        }

        public static AnAIAgentStateValueCondition operator >=(AIAgentStateValueDefinition definition,
            Func<IAIAgent, float> targetValueFunction)
        {
            return new AIAgentStateValueAtLeast(definition, targetValueFunction);
        }

        /// <summary>
        /// Unlike &lt;= and &gt;=, the strict comparisons pass an extra 0.001f argument to their
        /// condition types, and they exist only for float targets.
        /// </summary>
        public static AnAIAgentStateValueCondition operator <(AIAgentStateValueDefinition definition,
            float targetValue)
        {
            return new AIAgentStateValueSmallerThan(definition, targetValue, 0.001f);
        }

        public static AnAIAgentStateValueCondition operator >(AIAgentStateValueDefinition definition,
            float targetValue)
        {
            return new AIAgentStateValueLargerThan(definition, targetValue, 0.001f);
        }

        /// <summary>
        /// C# requires == and != to be declared in pairs, so each == overload needs a matching !=
        /// overload, and the != overloads that compare with a value throw instead of building a
        /// condition.
        /// </summary>
        public static AnAIAgentStateValueCondition operator !=(AIAgentStateValueDefinition definition,
            float targetValue)
        {
            throw new NotImplementedException("NotEquals does not make any sense in this context and you should feel bad for even trying.");
        }

        public static AnAIAgentStateValueCondition operator !=(AIAgentStateValueDefinition definition,
            Func<IAIAgent, float> targetValueFunction)
        {
            throw new NotImplementedException("NotEquals does not make any sense in this context and you should feel bad for even trying.");
        }

        /// <summary>
        /// With a float or function on the right, == builds an EqualTo condition, not a bool, so
        /// equality with a number cannot be used as a test.
        /// </summary>
        public static AnAIAgentStateValueCondition operator ==(AIAgentStateValueDefinition definition,
            float targetValue)
        {
            return new AIAgentStateValueEqualTo(definition, targetValue);
        }

        public static AnAIAgentStateValueCondition operator ==(AIAgentStateValueDefinition definition,
            Func<IAIAgent, float> targetValueFunction)
        {
            return new AIAgentStateValueEqualTo(definition, targetValueFunction);
        }
        /// <summary>
        /// Two definitions are equal only if they are the same instance, so two definitions created
        /// with the same name still compare unequal.
        /// </summary>
        public static bool operator ==(AIAgentStateValueDefinition definition,
            AIAgentStateValueDefinition otherDefinition)
        {
            return ReferenceEquals(definition, otherDefinition);
        }
        public static bool operator !=(AIAgentStateValueDefinition definition,
            AIAgentStateValueDefinition otherDefinition)
        {
            return !ReferenceEquals(definition, otherDefinition);
        }
        #endregion

        public override bool Equals(object obj)
        {
            var definition = obj as AIAgentStateValueDefinition;
            // Casting to object makes this a plain reference null test that bypasses the
            // overloaded != operators, which would be ambiguous against a null literal.
            if ((object)definition != null)
                return definition == this;
            return false;
        }

        protected bool Equals(AIAgentStateValueDefinition other)
        {
            if ((object)other == null)
                return false;
            return this == other;
        }

        /// <summary>
        /// Hashing by DebugName is consistent with reference equality, since one instance always
        /// has one name. Distinct definitions that share a name collide but stay unequal.
        /// </summary>
        public override int GetHashCode()
        {
            return DebugName.GetHashCode();
        }
    }
}
