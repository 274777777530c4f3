/*
 * Checks a trigger activity context against any number of named number and string expectations,
 * all of which must hold. Verify tests every number entry, then every string entry, and returns
 * false at the first missing or unequal value; with both lists empty it passes. The two Add
 * overloads and IEnumerable let it be filled with collection-initializer syntax, each entry going
 * to the list that matches its value type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    [fsIgnoreIEnumberable]
    public class TriggerContextVerification : IVerification<ITriggerActivityContext>, IEnumerable
    {
        public class NumberVerification
        {
            public string Name { get; set; }
            public float Value { get; set; }
        }

        public class StringVerification
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// These are public fields, so entries can also be set directly. The order within each list
        /// sets the order of the checks.
        /// </summary>
        public List<NumberVerification> NumberVerifications = new List<NumberVerification>();
        public List<StringVerification> StringVerifications = new List<StringVerification>();

        public bool Verify(ITriggerActivityContext value, VerificationContext context)
        {
            foreach (var numberVerification in NumberVerifications)
            {
                float actual;
                // A number must be present and exactly equal as a float, so a stored 2.49 fails
                // against an expected 2.5.
                if (!value.TryGetNumberAsFloat(numberVerification.Name, out actual) || actual != numberVerification.Value)
                    return false;
            }
            foreach (var stringVerification in StringVerifications)
            {
                if (!value.HasString(stringVerification.Name) || value.GetString(stringVerification.Name) != stringVerification.Value)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Example: the initializer entry {"damage", 3} binds here because int converts implicitly
        /// to float, while {"tag", "fire"} binds to the string overload.
        /// </summary>
        public void Add(string name, float value)
        {
            NumberVerifications.Add(new NumberVerification { Name = name, Value = value});
        }

        public void Add(string name, string value)
        {
            StringVerifications.Add(new StringVerification { Name = name, Value = value });
        }

        /// <summary>
        /// Yields all number entries before all string entries, as plain objects. This supports
        /// collection initializers, which require IEnumerable.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return NumberVerifications.Cast<object>().Concat(StringVerifications.Cast<object>()).GetEnumerator();
        }
    }
}
