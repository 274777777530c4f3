/*
 * Stops playback of the legacy Animation on the GameObject of AnimationToStop when executed. If no
 * animation is assigned, Execute does nothing.
 */
namespace RENSAREN.Content.Effects
{
    using Dalvevio.Unity.Timelines.Interfaces;
    using UnityEngine;

    public class StopAnimationEffect : MonoBehaviour, IVisualEffect
    {
        public Animation AnimationToStop;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            if(AnimationToStop != null)
                AnimationToStop.animation.Stop();
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
