/*
 * Wraps one inner operation behind two separate conditions. The apply condition decides whether
 * applying reaches the inner operation, and the remove condition decides whether reversing does;
 * otherwise the empty feedback is returned. All three members are serialized.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.Core.Compatibility;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Operations
{
  public class ConditionalOperation : AnOperation, IJsonSerializableObject
  {
    IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
    {
      return new Dictionary<string, SerializableMember>
      {
        { "InnerOperation", new SerializableMember(this, "InnerOperation") },
        { "ApplyCondition", new SerializableMember(this, "ApplyCondition") },
        { "RemoveCondition", new SerializableMember(this, "RemoveCondition") }
      };
    }

    /// <summary>
    /// These defaults make a new instance a no-op: both conditions are false and the inner
    /// operation is NullOperation, so a member left unset falls back to doing nothing.
    /// </summary>
    public ConditionalOperation()
    {
      ApplyCondition = FalseCondition<IComposite>.Instance;
      RemoveCondition = FalseCondition<IComposite>.Instance;
      InnerOperation = NullOperation.Instance;
    }

    public AnOperation InnerOperation { get; set; }

    public ICondition<IComposite> ApplyCondition { get; set; }

    public ICondition<IComposite> RemoveCondition { get; set; }

    protected override IEnumerable<AnOperationFeedback> DoApplyTo(IComposite target)
    {
      // Evaluated as soon as DoApplyTo is called, not deferred, because this method returns the
      // inner sequence directly instead of yielding.
      if (ApplyCondition.IsFulfilledBy(target))
      {
        return InnerOperation.ApplyTo(target);
      }

      return AnOperationFeedback.Empty;
    }

    protected override IEnumerable<AnOperationFeedback> DoReverseFor(IComposite target)
    {
      // The reverse path uses its own condition, so an applied inner operation is reversed only if
      // RemoveCondition also holds at that time.
      if (RemoveCondition.IsFulfilledBy(target))
      {
        return InnerOperation.ReverseFor(target);
      }

      return AnOperationFeedback.Empty;
    }
  }
}
