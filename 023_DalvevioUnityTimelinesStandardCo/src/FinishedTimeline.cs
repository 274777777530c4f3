/*
 * A visual effect that, when executed, only tells its owning timeline it has finished; resetting
 * does nothing.
 */
using Dalvevio.Unity.Timelines.Interfaces;

using UnityEngine;

namespace Dalvevio.Unity.Timelines.StandardComponents
{
    public class FinishedTimeline : MonoBehaviour, IVisualEffect
    {
        public void Execute (ITimeline owningTimeline, object programmingEnvironment)
        {
            owningTimeline.Finished ();
        }

        public void ResetAndDeactivate () {}
    }
}
