/*
 * Combines several promises of one type into a single promise whose value a converter builds once
 * every sub-promise has finished. The constructor subscribes OnResult and OnSubError on each
 * sub-promise. Each success checks whether all sub-promises are done, and only then either reports
 * the recorded error or converts the values. Then and OnError queue their action while this
 * promise is unfinished; once finished, they call the action at once if its outcome matches.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using System.Linq;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Core.Compability.Utilities
{
    public class JoinPromise<TPromise, TResult> : IPromise<TResult>
    {
        private readonly Func<IEnumerable<TPromise>, TResult> mConverter;
        private readonly IPromise<TPromise>[] mPromises;
        private Action<IPromise<TResult>> mCallbacks;
        private Action<IPromise<TResult>> mErrorCallbacks;

        public JoinPromise(Func<IEnumerable<TPromise>, TResult> converter, params IPromise<TPromise>[] promises)
        {
            mConverter = converter;
            mPromises = promises;
            foreach (var promise in promises)
            {
                promise.Then(OnResult).OnError(OnSubError);
            }
        }

        /// <summary>
        /// Each failure overwrites Error, so when several sub-promises fail, the last one reported
        /// wins. HasFinished is set immediately, so any OnError registered after this point runs
        /// its action at once.
        /// </summary>
        private void OnSubError(IPromise<TPromise> promise)
        {
            Error = promise.Error;
            HasFinished = true;
            Logger.Info("JoinPromise: Subpromise has error: {0}", promise.Error);
            if (mPromises.All(p => p.HasFinished) && mErrorCallbacks != null)
            {
                mErrorCallbacks(this);
            }
        }

        private void OnResult(IPromise<TPromise> onResult)
        {
            // Only the last sub-promise to finish goes past this check. After an earlier error
            // the error callbacks fire; otherwise the converter receives values in the same order
            // as the promises array.
            if (!mPromises.All(p => p.HasFinished))
                return;
            if (Error != null)
            {
                if (mErrorCallbacks != null)
                    mErrorCallbacks(this);
                return;
            }
            // With sub-values 2, 3 and 5 and a summing converter, Value becomes 10 before the
            // callbacks run.
            Value = mConverter(mPromises.Select(p => p.Value));
            HasFinished = true;
            if (mCallbacks != null)
                mCallbacks(this);
        }

        /// <summary>
        /// Returns this so calls can chain; the multicast delegate runs the queued actions in the
        /// order they were registered.
        /// </summary>
        public IPromise<TResult> Then(Action<IPromise<TResult>> action)
        {
            if (!HasFinished)
                mCallbacks += action;
            else if (Error == null)
                action(this);
            return this;
        }

        public void OnError(Action<IPromise<TResult>> action)
        {
            if (!HasFinished)
                mErrorCallbacks += action;
            else if (Error != null)
                action(this);
        }

        public TResult Value { get; private set; }

        public bool HasFinished { get; private set; }

        public Exception Error { get; private set; }
    }
}
