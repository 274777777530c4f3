/*
 * Instant timeline effect that fires EventName when the source is farther than DistanceThreshhold
 * from the first target, then reports itself finished in the same call.
 */
using System.Linq;
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class DistanceConditionalEffect : MonoBehaviour, IVisualEffect
    {
        public string EventName;
        public float DistanceThreshhold;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            var parameters = programmingEnvironment.ToParameters();
            // The comparison is strict: distance 5 with threshold 3 fires the event, but a
            // distance of exactly 3 does not.
            if ((parameters.Source.GameObject.transform.position - parameters.Targets.First().GameObject.transform.position).magnitude >DistanceThreshhold) owningTimeline.FireEvent(EventName);
            owningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
            
        }
    }
}
