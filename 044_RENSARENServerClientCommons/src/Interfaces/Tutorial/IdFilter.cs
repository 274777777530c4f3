/*
 * A tutorial filter that passes only a target equal to its stored ulong reference, serialized as
 * one property.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
  public class IdFilter : IFilter, IJsonSerializableObject
  {
    public ulong Reference { get; set; }

    /// <summary>
    /// Returns false for null. Otherwise target must be a boxed ulong, because the unboxing cast
    /// throws InvalidCastException for any other type, including a boxed int.
    /// </summary>
    public bool Filter(object target)
    {
      if (target != null)
        return this.Reference.Equals((ulong) target);
      else
        return false;
    }

    public override string ToString()
    {
      return string.Format("Id should be {0}", this.Reference);
    }

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new MemberMapBuilder<IdFilter>(this).Property("Reference").Build();
    }
  }
}
