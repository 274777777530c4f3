/*
 * A queue of transition steps over one context: steps are added, started, advanced by Next, and
 * preloaded through a promise.
 */
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.Transitioning
{
    public interface ITransitionStepQueue<TContext> where TContext : class
    {
        void Add(ITransitionStep<TContext> step);
        void Start(TContext context);
        void Next();
        bool HasFinished { get; }
        IPromise<Nothing> Preload(TContext context);
    }
}
