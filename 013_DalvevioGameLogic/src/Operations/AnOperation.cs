/*
 * Base for reversible operations on a composite; the public ApplyTo and ReverseFor materialize the
 * subclass results into lists so their effects happen at call time even if the caller ignores the
 * feedback.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Effects;

namespace Dalvevio.GameLogic.Operations
{
    public abstract class AnOperation
    { 
        protected abstract IEnumerable<AnOperationFeedback> DoApplyTo(IComposite target);

        protected abstract IEnumerable<AnOperationFeedback> DoReverseFor(IComposite target);

        public IEnumerable<AnOperationFeedback> ApplyTo(IComposite target)
        {
            return DoApplyTo(target).ToList();
        }

        public IEnumerable<AnOperationFeedback> ReverseFor(IComposite target)
        {
            return DoReverseFor(target).ToList();
        }
    }
}
