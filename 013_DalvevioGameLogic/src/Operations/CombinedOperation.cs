/*
 * Holds an ordered list of child operations. Apply and reverse call each child in list order and
 * concatenate their feedback. Add together with the IEnumerable implementation allows
 * collection-initializer syntax, and the list is serialized as "Operations".
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Effects;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Operations
{
  public class CombinedOperation : AnOperation, IJsonSerializableObject, IEnumerable<AnOperation>
  {
    private readonly List<AnOperation> mOperations = new List<AnOperation>();

    IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
    {
      return new MemberMapBuilder<CombinedOperation>(this)
        .List<AnOperation>("Operations", c => c.mOperations)
        .Build();
    }

    public void Add(AnOperation operation)
    {
      mOperations.Add(operation);
    }

    protected override IEnumerable<AnOperationFeedback> DoApplyTo(IComposite target)
    {
      // ToList forces every child to run now, not later when the caller enumerates.
      return mOperations.SelectMany(e => e.ApplyTo(target)).ToList();
    }

    protected override IEnumerable<AnOperationFeedback> DoReverseFor(IComposite target)
    {
      // Reversal walks the list in the same order as apply.
      return mOperations.SelectMany(e => e.ReverseFor(target)).ToList();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public IEnumerator<AnOperation> GetEnumerator()
    {
      return mOperations.GetEnumerator();
    }
  }
}
