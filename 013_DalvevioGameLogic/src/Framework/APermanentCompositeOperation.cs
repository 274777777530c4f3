/*
 * Base for operations that cannot be undone: reversing yields no feedback and changes nothing, and
 * subclasses cannot override that.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Operations;

namespace Dalvevio.GameLogic.Framework
{
    public abstract class APermanentCompositeOperation : AnOperation
    {
        protected sealed override IEnumerable<AnOperationFeedback> DoReverseFor(IComposite target)
        {
            yield break;
        }
    }
}
