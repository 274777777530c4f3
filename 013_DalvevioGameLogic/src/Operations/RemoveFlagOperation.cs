/*
 * Mirror of GiveFlagOperation: applying unsets the held flag and removing sets it again. Removal
 * therefore sets the flag even if it was not set before apply.
 */
using System;
using System.Collections.Generic;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.GameLogic.Operations
{
  public class RemoveFlagOperation : AFlagOperation
  {
    protected override IEnumerable<AnOperationFeedback> DoApplyTo(StatusFlags target, RuntimeComponents runtimeComponents)
    {
      Unset(target);
      yield break;
    }

    protected override IEnumerable<AnOperationFeedback> DoRemoveFrom(StatusFlags target, RuntimeComponents runtimeComponents)
    {
      Set(target);
      yield break;
    }

    public RemoveFlagOperation(UInt64 flagId)
      : base(flagId)
    { }
  }
}
