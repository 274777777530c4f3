/*
 * Queues an action and returns a promise tied to it that carries no value.
 */
using Dalvevio.Core.Compatibility.Promises;
using System;

namespace RENSAREN.UnityCommons.Utilities
{
    public interface IFrameDelayedActionScheduler
    {
        IPromise<Nothing> AddDelayedAction(System.Action action);
    }
}
