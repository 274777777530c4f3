/*
 * Predicate over a parameter container that passes only when every configured parameter is present
 * and its value lies within epsilon of a target. Checks are kept per parameter id as a target
 * value and an epsilon; a range check is stored as its midpoint, with half its width as epsilon.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Parameters;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Framework
{
    /// <summary>
    /// Predicate function checking that the values of the given parameters lie within their ranges.
    /// The predicate simply returns false for unknown values.
    /// </summary>
    public class ParameterPredicateFunction : APredicateFunction<IContainerOfIdentifiables<Parameter>>, IJsonSerializableObject
    {
        #region IJsonSerializableObject
        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                {
                    {"ParameterChecks", new SerializableMember(this, "ParameterChecks")},
                };
        }
        #endregion

        #region ParameterValueCheck

        public class ParameterValueCheck
        {
            [UsedImplicitly]
            public static ParameterValueCheck CreateForDeserialization()
            {
                return new ParameterValueCheck();
            }

            private ParameterValueCheck()
            {
            }

            [UsedImplicitly]
            public float Value { get; set; }

            [UsedImplicitly]
            public float Epsilon { get; set; }

            public ParameterValueCheck(float value, float epsilon)
            {
                Value = value;
                Epsilon = epsilon;
            }

            public override string ToString()
            {
                // Invariant culture keeps the decimal separator fixed regardless of the current
                // culture.
                return string.Format(CultureInfo.InvariantCulture, "Check Value {0} with Epsilon {1}", Value, Epsilon);
            }
        }

        #endregion

        [UsedImplicitly]
        public Dictionary<ulong, ParameterValueCheck> ParameterChecks { get; set; }

        #region Implementation of IPreConditionCheckFunction

        public ParameterPredicateFunction()
        {
            ParameterChecks = new Dictionary<ulong, ParameterValueCheck>(new Core.Compatibility.AoT.AotCompatibleComparer<ulong>());
        }

        /// <summary>
        /// Checks that the parameter has the specified value in the range: [value - epsilon, value + epsilon].
        /// </summary>
        public void AddParameterCheck(ulong parameterId, float value, float epsilon)
        {
            // Dictionary.Add throws ArgumentException when this parameter id already has a check,
            // so each parameter takes one check.
            ParameterChecks.Add(parameterId, new ParameterValueCheck(value, epsilon));
        }

        public void AddParameterRangeCheck(ulong parameterId, float minimumValue, float maximumValue)
        {
            // Example: minimum 2 and maximum 6 give epsilon 2 and target 4, covering 2 to 6;
            // swapped bounds give the same result because of Abs and Min.
            var epsilon = System.Math.Abs(maximumValue - minimumValue)/2.0f;
            AddParameterCheck(parameterId, System.Math.Min(minimumValue, maximumValue) + epsilon, epsilon);
        }

        public override bool Check(IContainerOfIdentifiables<Parameter> input)
        {
            // The lookup runs only after DoesContain, so a missing parameter yields false instead
            // of an exception; with no checks configured, All returns true for any input. Bounds
            // are inclusive: a value exactly epsilon away passes.
            return ParameterChecks.All(p => input.DoesContain(p.Key) && System.Math.Abs(input[p.Key].Value - p.Value.Value) <= p.Value.Epsilon);
        }

        #endregion
    }
}
