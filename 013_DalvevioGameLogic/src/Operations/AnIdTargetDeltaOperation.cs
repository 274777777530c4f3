/*
 * Base for component operations that act on one id with a numeric delta. The apply and remove
 * overrides read Id, ask the subclass for the delta through GetDelta, and pass both to the
 * four-argument abstract overloads. A subclass therefore supplies only the delta and what to do
 * with an id and a delta.
 */
using System;
using System.Collections.Generic;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.GameLogic.Operations
{
  public abstract class AnIdTargetDeltaOperation<TComponent> : AComponentOperation<TComponent>
  {
    /// <summary>
    /// Read at each apply and each remove, not captured at construction, so changing it between the
    /// two makes removal target a different id.
    /// </summary>
    [UsedImplicitly]
    public UInt64 Id { get; set; }

    /// <summary>
    /// Called afresh on every apply and every remove, so a delta changed in between makes removal
    /// use the new value.
    /// </summary>
    protected abstract float GetDelta();

    protected AnIdTargetDeltaOperation(UInt64 id)
    {
      Id = id;
    }

    protected override IEnumerable<AnOperationFeedback> DoApplyTo(TComponent target, RuntimeComponents runtimeComponents)
    {
      return DoApplyTo(target, runtimeComponents, Id, GetDelta());
    }

    protected abstract IEnumerable<AnOperationFeedback> DoApplyTo(TComponent target,
                                                                  RuntimeComponents runtimeComponents,
                                                                  UInt64 id,
                                                                  float delta);
    
    protected override IEnumerable<AnOperationFeedback> DoRemoveFrom(TComponent target, RuntimeComponents runtimeComponents)
    {
      return DoRemoveFrom(target, runtimeComponents, Id, GetDelta());
    }

    protected abstract IEnumerable<AnOperationFeedback> DoRemoveFrom(TComponent target,
                                                                     RuntimeComponents runtimeComponents,
                                                                     UInt64 id,
                                                                     float delta);
  }
}
