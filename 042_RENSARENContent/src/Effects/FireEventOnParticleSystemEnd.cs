using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    /// <summary>
    /// Fires EventToFire once the counter, set to the number of observed objects, reaches zero.
    /// </summary>
    public class FireEventOnParticleSystemEnd : MonoBehaviour, IVisualEffect
    {
        public string EventToFire;
        public GameObject[] ParticlesToObserve;
        
        private bool mWasAlive;
        private ITimeline mOwningTimeline;
        private int mCount;
        
        private void LateUpdate()
        {
            if (particleSystem != null && particleSystem.isPlaying)
                mWasAlive = true;

            if (mWasAlive && (particleSystem == null || particleSystem.IsAlive()))
                return;
            mCount--;
            // Checking for exactly zero means the event fires once; further frames drive the
            // counter negative.
            if (mCount != 0)
                return;

            mOwningTimeline.FireEvent(EventToFire);
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            mCount = ParticlesToObserve.Length;
        }

        public void ResetAndDeactivate()
        {
            mCount = 0;
        }
    }
}
