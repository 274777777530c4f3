/*
 * Accepts a trigger activity context that holds a string under Identifier equal to Value.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    public class TriggerContextContainsStringVerifcation : IVerification<ITriggerActivityContext>
    {
        public string Identifier { get; set; }
        public string Value { get; set; }

        [UsedImplicitly]
        public TriggerContextContainsStringVerifcation() {}

        public TriggerContextContainsStringVerifcation(string identifier, string value)
        {
            Identifier = identifier;
            Value = value;
        }

        public bool Verify(ITriggerActivityContext value, VerificationContext context)
        {
            // HasString is checked first, so GetString is only called for an existing entry. The
            // == then compares ordinally and case-sensitively, and a null Value matches only a
            // stored null.
            return value.HasString(Identifier) && value.GetString(Identifier) == Value;
        }
    }
}
