/*
 * Applies or reverses an operation on each component of type TComponent inside a composite, with
 * one RuntimeComponents shared by all of them for that call.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Operations
{
    public abstract class AComponentOperation<TComponent> : AnOperation
    {
        protected override IEnumerable<AnOperationFeedback> DoApplyTo(IComposite target)
        {
            var runtimeComponents = new RuntimeComponents(target);
            // The first ToList snapshots the components so subclass changes to the composite do
            // not disturb enumeration; the second forces every per-component sequence to run now.
            return target.Enumerate<TComponent>().ToList().SelectMany(t => DoApplyTo(t, runtimeComponents)).ToList();
        }

        protected override IEnumerable<AnOperationFeedback> DoReverseFor(IComposite target)
        {
            var runtimeComponents = new RuntimeComponents(target);
            return target.Enumerate<TComponent>().ToList().SelectMany(t => DoRemoveFrom(t, runtimeComponents)).ToList();
        }

        protected abstract IEnumerable<AnOperationFeedback> DoApplyTo(TComponent target, RuntimeComponents runtimeComponents);

        protected abstract IEnumerable<AnOperationFeedback> DoRemoveFrom(TComponent target, RuntimeComponents runtimeComponents);
    }
}
