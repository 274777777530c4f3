/*
 * When executed, picks one event name at random; the next Update fires it on the owning timeline
 * and reports the effect finished.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;
using Random = UnityEngine.Random;

namespace RENSAREN.UnityCommons.Effects
{
    [UsedImplicitly]
    internal class PickRandomTimelineEvent : AVisualEffect
    {
        [UsedImplicitly]
        public string[] Events;

        private string mEvent;
        private bool mStarted;

        protected override void Execute()
        {
            // An empty list gives an empty event name; the integer Random.Range excludes Length,
            // so any index is valid.
            mEvent = Events.Length == 0 ? "" : Events[Random.Range(0, Events.Length)];
            mStarted = true;
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!mStarted) return;
            
            OwningTimeline.FireEvent(mEvent);
            OwningTimeline.EffectFinished(this);
            mStarted = false;
        }
    }
}
