/*
 * Sets the held flag on the StatusFlags component when applied and unsets it when removed. Both
 * bodies are iterators, so the change happens only when their empty result is enumerated.
 */
using System;
using System.Collections.Generic;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.GameLogic.Operations
{
  public class GiveFlagOperation : AFlagOperation
  {
    protected override IEnumerable<AnOperationFeedback> DoApplyTo(StatusFlags target, RuntimeComponents runtimeComponents)
    {
      Set(target);
      yield break;
    }

    protected override IEnumerable<AnOperationFeedback> DoRemoveFrom(StatusFlags target, RuntimeComponents runtimeComponents)
    {
      Unset(target);
      yield break;
    }

    public GiveFlagOperation(UInt64 flagId)
      : base(flagId)
    { }
  }
}
