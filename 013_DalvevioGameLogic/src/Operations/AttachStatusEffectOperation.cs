/*
 * Attaches a configured StatusEffect to a composite through a dispatcher created by the
 * composite's status effect container. The dispatcher's feedback is wrapped in one
 * AttachStatusEffectOperationFeedback. The composite must already hold that container, and
 * StatusEffect and DurationOverride are the serialized members.
 */
using System;
using System.Collections.Generic;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.StatusEffects;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Functional;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Operations
{
  public class AttachStatusEffectOperation : APermanentCompositeOperation, IJsonSerializableObject
  {
    IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
    {
      return new Dictionary<string, SerializableMember>
      {
        { "StatusEffect", new SerializableMember(this, "StatusEffect") },
        { "DurationOverride", new SerializableMember(this, "DurationOverride") }
      };
    }

    public StatusEffect StatusEffect { get; set; }

    public int DurationOverride { get; set; }

    protected override IEnumerable<AnOperationFeedback> DoApplyTo(IComposite target)
    {
      // Checked before SingleComponent so that a missing container fails with an explanatory
      // message; because this is an iterator, the throw happens only when the result is
      // enumerated.
      if (target.GetComponents<IRuntimeStatusEffectContainer>().IsEmpty())
      {
        throw new InvalidOperationException(
          "Composite does not contain a RuntimeStatusEffectContainer. To use this effect such a component must be added to your composite.");
      }

      IStatusEffectDispatcher dispatcher = target.SingleComponent<IRuntimeStatusEffectContainer>().StatusEffectDispatcherFactory.Create();

      // A DurationOverride of 3 uses the overload with duration 3; 0 or a negative value uses the
      // overload without a duration.
      IEnumerable<AStatusEffectFeedback> result =
        DurationOverride > 0
          ? dispatcher.AttachStatusEffect(target, StatusEffect, DurationOverride)
          : dispatcher.AttachStatusEffect(target, StatusEffect);
    
      yield return new AttachStatusEffectOperationFeedback(result);
    }
  }
}
