/*
 * Condition that passes when the target entity's agent template id appears in the configured
 * AcceptedCharacters list. That list is serialized as an extra member alongside the base
 * condition's members.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetIsSpecificCharacterCondition : ACondition
    {
        private ulong[] _acceptedCharacters;

        public ulong[] AcceptedCharacters
        {
            get { return _acceptedCharacters; }
            set { _acceptedCharacters = value; }
        }
        public TargetIsSpecificCharacterCondition()
            : base(917504L)
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var entitySystem = context.GameworldInstance.EntitySystem;
            // Looks up the target entity by its Id cast to int, then tests its AgentTemplateId
            // (cast to ulong) against the list with the AoT-compatible contains helper. An empty
            // array rejects every target.
            return AcceptedCharacters.ContainsAotCompatible((ulong)entitySystem[(int)context.Target.Id].AgentTemplateId);
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // Registers AcceptedCharacters by name so the list can be filled from data.
                yield return new KeyValuePair<string, SerializableMember>("AcceptedCharacters", new SerializableMember(this, "AcceptedCharacters"));
            }
        }
    }
}
