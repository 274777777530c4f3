/*
 * Singleton operation that does nothing: apply and reverse both return empty sequences. The
 * private constructor and the static initializer make Instance the only object, and
 * ConditionalOperation uses it as its default inner operation.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Effects;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.GameLogic.Operations
{
  public class NullOperation : AnOperation
  {
    private NullOperation()
    { }

    public static NullOperation Instance { get; private set; }

    static NullOperation()
    {
      Instance = new NullOperation();
    }

    protected override IEnumerable<AnOperationFeedback> DoApplyTo(IComposite target)
    {
      yield break;
    }

    protected override IEnumerable<AnOperationFeedback> DoReverseFor(IComposite target)
    {
      yield break;
    }
  }
}
