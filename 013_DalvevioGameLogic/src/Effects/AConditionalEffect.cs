/*
 * Applies the wrapped effect only when the condition holds for the given parameters; subclasses
 * supply the JSON member map.
 */
namespace Dalvevio.GameLogic.Effects
{
    using JsonFx.Json;
    using Dalvevio.GameLogic.Framework;
    using System.Collections.Generic;


    public abstract class AConditionalEffect<T> : IEffect<T>, IJsonSerializableObject where T : class
    {
        public abstract IDictionary<string, SerializableMember> GetMemberMap();


        public IEffect<T> Effect { get; set; }
        public ICondition<T> Condition { get; set; }


        public void ApplyTo(T activityParameters)
        {
            // Condition and Effect must both be set before ApplyTo runs; when the condition fails,
            // nothing happens.
            if (Condition.IsFulfilledBy(activityParameters))
                Effect.ApplyTo(activityParameters);
        }
    }
}
