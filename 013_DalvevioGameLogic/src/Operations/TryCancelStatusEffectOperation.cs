/*
 * Asks the composite's status effect dispatcher to TryCancel while a configured flag is set on the
 * composite. The flag is set on a StatusFlags component, with one added if needed, before
 * TryCancel. It is unset afterwards only when DoRemoveFlagWhenDone is true. The composite must
 * hold a status effect container, and all of this runs only when the empty result sequence is
 * enumerated.
 */
using System;
using System.Collections.Generic;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.StatusEffects;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Functional;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Operations
{
  public class TryCancelStatusEffectOperation : APermanentCompositeOperation, IJsonSerializableObject
  {
    IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
    {
      return new Dictionary<string, SerializableMember>
      {
        { "FlagId", new SerializableMember(this, "FlagId") },
        { "DoRemoveFlagWhenDone", new SerializableMember(this, "DoRemoveFlagWhenDone") }
      };
    }

    public UInt64 FlagId { get; set; }

    public bool DoRemoveFlagWhenDone { get; set; }

    protected override IEnumerable<AnOperationFeedback> DoApplyTo(IComposite target)
    {
      if (target.GetComponents<IRuntimeStatusEffectContainer>().IsEmpty())
      {
        throw new InvalidOperationException(
          "Composite does not contain a RuntimeStatusEffectContainer. To use this effect such a component must be added to your composite.");
      }

      IStatusEffectDispatcher dispatcher = target.SingleComponent<IRuntimeStatusEffectContainer>().StatusEffectDispatcherFactory.Create();
      // Order matters here: the flag is present on the composite for the whole TryCancel call.
      GiveFlag(target);
      dispatcher.TryCancel(target);
      RemoveFlag(target);
      yield break;
    }

    private void GiveFlag(IComposite target)
    {
      GetFlagComponent(target).Set(FlagId);
    }

    private void RemoveFlag(IComposite target)
    {
      // With DoRemoveFlagWhenDone false, the flag stays set after the operation.
      if (!DoRemoveFlagWhenDone)
      {
        return;
      }
      GetFlagComponent(target).Unset(FlagId);
    }

    private static StatusFlags GetFlagComponent(IComposite target)
    {
      // Supplies a factory so that a composite without StatusFlags can get a new component instead
      // of failing.
      return target.SingleOrAddComponent(() => new StatusFlags());
    }
  }
}
