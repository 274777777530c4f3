/*
 * Creates timelines asynchronously. It returns a promise for a given identifier, built with effect
 * parameters and an on-finished callback, and also creates timeline containers.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;

namespace RENSAREN.Client.Visualization
{
    public interface ITimelineFactory
    {
        IPromise<ITimeline> Create(string identifier, VisualEffectParameters parameters, Action<ITimeline> onTimelineFinished);
        ITimelineContainer CreateContainer();
    }
}
