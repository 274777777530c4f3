/*
 * Turns an operation on a composite into an effect on some context. The subclass maps the context
 * to a composite, the operation runs on that composite, and the feedback it returns goes to an
 * overridable hook along with the context.
 */
namespace Dalvevio.GameLogic.Effects
{
    using Dalvevio.Core.Compatibility;
    using Dalvevio.GameLogic.Framework;
    using Dalvevio.GameLogic.Operations;
    using System;
    using System.Collections.Generic;


    public abstract class AWrappedCompositeOperationEffect<T> : IEffect<T>, IContextToCompositeAdapter<T> where T : class
    {
        protected AWrappedCompositeOperationEffect(AnOperation operation)
        {
            mOperation = operation;
        }

        public void ApplyTo(T context)
        {
            // ResolveComposite is a property that returns a delegate, so it is read and then
            // invoked with the context.
            IComposite payer = ResolveComposite(context);
            IEnumerable<AnOperationFeedback> operationFeedbacks = mOperation.ApplyTo(payer);

            ProcessFeedback(context, operationFeedbacks);
        }


        public abstract Func<T, IComposite> ResolveComposite { get; }


        /// <summary>
        /// By default the feedback is discarded; override this to react to what the operation
        /// reported.
        /// </summary>
        protected virtual void ProcessFeedback(T context, IEnumerable<AnOperationFeedback> operationFeedbacks)
        {
        }

        
        private readonly AnOperation mOperation;
    }
}
