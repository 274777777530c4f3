/*
 * Base for operations on a StatusFlags component: each one holds a single flag id, fixed at
 * construction, and lets its subclasses set or unset exactly that flag.
 */
using System;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Effects;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.GameLogic.Operations
{
  public abstract class AFlagOperation : AComponentOperation<StatusFlags>
  {
    private readonly UInt64 mFlagId;

    protected AFlagOperation(UInt64 flagId)
    {
      mFlagId = flagId;
    }

    protected void Set(StatusFlags target)
    {
      target.Set(mFlagId);
    }

    protected void Unset(StatusFlags target)
    {
      target.Unset(mFlagId);
    }
  }
}
