/*
 * Adds its Component object to the target composite on apply and removes that same object on
 * reverse, with no feedback; Component is its one serialized member.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Effects;
using Dalvevio.Core.Compatibility;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Operations
{
  public class AddComponentOperation : AnOperation, IJsonSerializableObject
  {
    public IJsonSerializableObject Component { get; set; }

    protected override IEnumerable<AnOperationFeedback> DoApplyTo(IComposite target)
    {
      // The body is an iterator, so the component is added only once the returned sequence is
      // enumerated.
      target.AddComponent(Component);
      yield break;
    }

    protected override IEnumerable<AnOperationFeedback> DoReverseFor(IComposite target)
    {
      target.RemoveComponent(Component);
      yield break;
    }

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new Dictionary<string, SerializableMember>
      {
        { "Component", new SerializableMember(this, "Component") }
      };
    }
  }
}
