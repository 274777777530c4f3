/*
 * Describes a status effect by id: an operation to run on attach, on each tick, on expiry and a
 * custom one, plus conditional cancel operations and a duration. The public constructor fills
 * every operation slot with NullOperation. The deserialization path leaves those slots null for
 * the JSON to fill. Only members listed in GetMemberMap are written and read.
 */
namespace Dalvevio.GameLogic.Effects
{
    using JsonFx.Json;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Dalvevio.Core.Compatibility.Serialization;
    using Dalvevio.GameLogic.Framework;
    using Dalvevio.GameLogic.Operations;
    using System.Collections.Generic;


    public class StatusEffect : IJsonSerializableObject, IIdentifiable
    {
        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            var memberMapBuilder = new MemberMapBuilder<StatusEffect>(this);
            // Id has a private setter, so it is mapped through explicit getter and setter lambdas
            // rather than by property name.
            memberMapBuilder.UlongEntry("Id", (StatusEffect s) => s.Id, (s, v) => s.Id = v);
            memberMapBuilder.Property("AttachEffect");
            memberMapBuilder.Property("TickEffect");
            memberMapBuilder.Property("ExpireEffect");
            // CancelEffects goes through the list helper with its element type, unlike the other
            // members, which are mapped by name.
            memberMapBuilder.List<ConditionalOperation>("CancelEffects", s => s.CancelEffects);
            memberMapBuilder.Property("CustomEffect");
            memberMapBuilder.Property("Duration");

            return memberMapBuilder.Build();
        }


        [UsedImplicitly]
        public static StatusEffect CreateForDeserialization()
        {
            return new StatusEffect();
        }

        /// <summary>
        /// Only CancelEffects is set here; the operation slots stay null unless the JSON supplies
        /// them.
        /// </summary>
        private StatusEffect()
        {
            CancelEffects = new List<ConditionalOperation>();
        }
        

        /// <summary>
        /// Duration is left at zero by this constructor.
        /// </summary>
        public StatusEffect(ulong id)
        {
            Id = id;
            AttachEffect = NullOperation.Instance;
            TickEffect = NullOperation.Instance;
            ExpireEffect = NullOperation.Instance;
            CancelEffects = new List<ConditionalOperation>();
            CustomEffect = NullOperation.Instance;
        }
        

        public ulong Id { get; private set; }
        public AnOperation AttachEffect { get; set; }
        public AnOperation TickEffect { get; set; }
        public AnOperation ExpireEffect { get; set; }
        public IList<ConditionalOperation> CancelEffects { get; set; }
        public int Duration { get; set; }

        public AnOperation CustomEffect { get; set; }
    }
}
