/*
 * A concrete status value change with an id and a serialized Delta. GetDelta returns Delta for the
 * base class to add on apply and subtract on remove. Unlike IncreaseAttributeOperation, any delta
 * is accepted, including zero or a negative value.
 */
using System;
using System.Collections.Generic;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Operations
{
  public class StatusValueOperation : AStatusValueDeltaOperation, IJsonSerializableObject
  {
    [UsedImplicitly]
    public static StatusValueOperation CreateForDeserialization()
    {
      return new StatusValueOperation();
    }

    IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
    {
      return new Dictionary<string, SerializableMember>
      {
        { "Id", new SerializableMember(this, "Id") },
        { "Delta", new SerializableMember(this, "Delta") },
      };
    }

    /// <summary>
    /// Used only by CreateForDeserialization; id 0 and Delta 0 stay in place until the serializer
    /// sets them.
    /// </summary>
    private StatusValueOperation()
      : base(0L)
    { }

    [UsedImplicitly]
    public float Delta { get; set; }

    public StatusValueOperation(UInt64 id, float delta)
      : base(id)
    {
      Delta = delta;
    }

    protected override float GetDelta()
    {
      return Delta;
    }
  }
}
