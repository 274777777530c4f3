/*
 * Turns an id-and-delta operation into a change of one status value. Applying modifies the value
 * with that id by the delta, and removing modifies it by the negated delta. The result of Modify
 * is returned as the only feedback.
 */
using System;
using System.Collections.Generic;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.GameLogic.Operations
{
  public abstract class AStatusValueDeltaOperation : AnIdTargetDeltaOperation<IStatusValueContainer>
  {
    protected AStatusValueDeltaOperation(UInt64 id) : base(id)
    {
    }

    protected override IEnumerable<AnOperationFeedback> DoApplyTo(IStatusValueContainer target, RuntimeComponents runtimeComponents, UInt64 id, float delta)
    {
      return ModifyAndCreateFeedback(target, id, delta);
    }

    protected override IEnumerable<AnOperationFeedback> DoRemoveFrom(IStatusValueContainer target, RuntimeComponents runtimeComponents, UInt64 id, float delta)
    {
      // Negating the delta makes removal undo apply: a delta of 5 adds 5 on apply and -5 on
      // remove.
      return ModifyAndCreateFeedback(target, id, -delta);
    }

    private static IEnumerable<AnOperationFeedback> ModifyAndCreateFeedback(IContainerOfIdentifiables<IStatusValue> target,
                                                                            UInt64 id,
                                                                            float delta)
    {
      // This is an iterator, so Modify runs only when the caller enumerates the sequence.
      yield return target[id].Modify(delta);
    }
  }
}
