/*
 * Attaches one Modifier to an AttributeContainer on apply and detaches the same Modifier on
 * remove. The private parameterless constructor is reached through CreateForDeserialization, which
 * leaves Modifier null until the serializer fills it from the "Modifier" member.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Operations
{
  public class GiveModifierOperation : AComponentOperation<AttributeContainer>, IJsonSerializableObject
  {
    [UsedImplicitly]
    public static GiveModifierOperation CreateForDeserialization()
    {
      return new GiveModifierOperation();
    }

    IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
    {
      return new Dictionary<string, SerializableMember>
      {
        { "Modifier", new SerializableMember(this, "Modifier") }
      };
    }

    private GiveModifierOperation()
    { }

    [UsedImplicitly]
    public Modifier Modifier { get; set; }

    /// <summary>
    /// This is an iterator, so Attach runs only when the returned sequence is enumerated, and it
    /// yields no feedback.
    /// </summary>
    protected override IEnumerable<AnOperationFeedback> DoApplyTo(AttributeContainer target, RuntimeComponents runtimeComponents)
    {
      target.Attach(Modifier);
      yield break;
    }

    /// <summary>
    /// Detaches the same Modifier instance that apply attached, so the property must not be
    /// replaced between the two calls.
    /// </summary>
    protected override IEnumerable<AnOperationFeedback> DoRemoveFrom(AttributeContainer target, RuntimeComponents runtimeComponents)
    {
      target.Detach(Modifier);
      yield break;
    }

    public GiveModifierOperation(Modifier modifier)
    {
      Modifier = modifier;
    }
  }
}
