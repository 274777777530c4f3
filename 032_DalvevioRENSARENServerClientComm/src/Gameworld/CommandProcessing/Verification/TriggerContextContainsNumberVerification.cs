/*
 * Accepts a trigger activity context that holds a number under Identifier equal to Value.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    public class TriggerContextContainsNumberVerification : IVerification<ITriggerActivityContext>
    {
        public string Identifier { get; set; }
        public float Value { get; set; }

        [UsedImplicitly]
        public TriggerContextContainsNumberVerification() {}

        public TriggerContextContainsNumberVerification(string identifier, float value)
        {
            Identifier = identifier;
            Value = value;
        }

        public bool Verify(ITriggerActivityContext value, VerificationContext context)
        {
            float actual;
            // A missing number fails, and the comparison is exact float equality: a stored 2.5
            // matches Value 2.5, while 2.49 does not.
            return value.TryGetNumberAsFloat(Identifier, out actual) && actual == Value;
        }
    }
}
