/*
 * Binds the generic conditional effect to ActivityParameters and defines how it is serialized.
 * Effect and Condition are mapped with explicit getter and setter lambdas through
 * MemberMapBuilder.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    public class ConditionalEffect : AConditionalEffect<ActivityParameters>
    {
        public override IDictionary<string, SerializableMember> GetMemberMap()
        {
            // A new member map is built on each call.
            return new MemberMapBuilder<ConditionalEffect>(this)
                .Entry("Effect", o => o.Effect, (o, v) => o.Effect = v)
                .Entry("Condition", o => o.Condition, (o, v) => o.Condition = v)
                .Build();
        }
    }
}
