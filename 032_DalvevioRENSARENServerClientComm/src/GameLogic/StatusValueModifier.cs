/*
 * Protobuf-serialized contribution to a StatusValue: ModifierCurrent is added to the value and
 * ModifierMin and ModifierMax to its bounds. ID ties the modifier to the one StatusValue that
 * accepts it, and Tag groups modifiers for lookup and bulk removal.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    /// <summary>
    /// Represents a modifier that is applied the an <see cref="StatusValue"/>.
    /// </summary>
    [ProtoContract]
    public class StatusValueModifier
    {
        /// <summary>
        /// The ProtoMember numbers are the protobuf field numbers, so renumbering them breaks
        /// reading data serialized earlier.
        /// </summary>
        [ProtoMember(1)]
        public int ID { get; private set; }

        /// <summary>
        /// custom tag. Can be used to modify behaviour for all <see cref="StatusValueModifier"/> with this tag.
        /// </summary>
        [ProtoMember(5)]
        public StatusValueModifierType Tag { get; set; }

        [ProtoMember(6)]
        public float ModifierCurrent { get; set; }

        [ProtoMember(7)]
        public float ModifierMax { get; set; }

        [ProtoMember(8)]
        public float ModifierMin { get; set; }

        [UsedImplicitly]
        public StatusValueModifier()
        {
        }

        /// <summary>
        /// Examples with modifier 5: no flags gives current 5 and max 0; modifiesMaximum gives
        /// current 5 and max 5; both flags give current 0 and max 5. modifiesOnlyMaximum alone
        /// changes nothing, and ModifierMin stays 0.
        /// </summary>
        public StatusValueModifier(int id, float modifier, bool modifiesMaximum = false, bool modifiesOnlyMaximum = false, StatusValueModifierType tag = StatusValueModifierType.Undefined)
        {
            ID = id;
            Tag = tag;
            ModifierCurrent = modifiesMaximum && modifiesOnlyMaximum ? 0.0f : modifier;
            ModifierMax = modifiesMaximum ? modifier : 0f;
        }

        /// <summary>
        /// Shifts only the bounds; ModifierCurrent stays 0.
        /// </summary>
        public StatusValueModifier(int id, float modifierMin, float modifierMax, StatusValueModifierType tag = StatusValueModifierType.Undefined)
        {
            ID = id;
            Tag = tag;
            ModifierMax = modifierMax;
            ModifierMin = modifierMin;
        }

        public override string ToString()
        {
            return $"StatusValueModifier(id: {GameLogicIDs.GetShortPropertyName(ID)}, tag: '{Tag}', modifierCurrent: {ModifierCurrent}, modifierMax: {ModifierMax}, modifierMin: {ModifierMin})";
        }

        /// <summary>
        /// Copies every field into a new instance. The private ID setter is reachable here because
        /// the initializer runs inside the class.
        /// </summary>
        public StatusValueModifier Copy()
        {
            return new StatusValueModifier
            {
                ID = ID,
                Tag = Tag,
                ModifierCurrent = ModifierCurrent,
                ModifierMax = ModifierMax,
                ModifierMin = ModifierMin
            };
        }
    }
}
