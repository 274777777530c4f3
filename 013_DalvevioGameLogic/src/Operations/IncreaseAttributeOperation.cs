/*
 * Permanently raises the base attribute with the given id by a positive Delta on an
 * IAttributeContainer. Removal is refused with an InvalidOperationException. An instance built
 * with an id and delta has its delta checked. One built through CreateForDeserialization starts
 * with id 0, and the serializer then sets "AttributeId" (mapped to Id) and "Delta".
 */
using System;
using System.Collections.Generic;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Operations
{
  public class IncreaseAttributeOperation : AnIdTargetDeltaOperation<IAttributeContainer>, IJsonSerializableObject
  {
    [UsedImplicitly]
    public float Delta { get; set; }

    protected override float GetDelta()
    {
      return Delta;
    }

    public IncreaseAttributeOperation(UInt64 id, float delta)
      : base(id)
    {
      // Delta must be above zero: 2.5 passes, while 0 and -1 fail the check.
      Throw.CheckArgument(delta > 0f, "Operations lowering attributes are not allowed. Use a modifier instead. This operation is for raising your base attributes.");
      Delta = delta;
    }

    /// <summary>
    /// Skips the delta check, so a deserialized value is not validated here.
    /// </summary>
    private IncreaseAttributeOperation()
      : base(0L)
    { }

    protected override IEnumerable<AnOperationFeedback> DoApplyTo(IAttributeContainer target, RuntimeComponents runtimeComponents, UInt64 id, float delta)
    {
      target.Increase(id, delta);
      yield break;
    }

    protected override IEnumerable<AnOperationFeedback> DoRemoveFrom(IAttributeContainer target, RuntimeComponents runtimeComponents, UInt64 id, float delta)
    {
      // Not an iterator, so this throws as soon as DoRemoveFrom is called.
      throw new InvalidOperationException("IncreaseAttributeOperations cannot be removed. They are used for level-up and similar, ie, permanent changes. For temporary changes, use Modifiers.");
    }

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new Dictionary<string, SerializableMember>
      {
        { "AttributeId", new SerializableMember(this, "Id") },
        { "Delta", new SerializableMember(this, "Delta") },
      };
    }

    [UsedImplicitly]
    public static IncreaseAttributeOperation CreateForDeserialization()
    {
      return new IncreaseAttributeOperation();
    }
  }
}
