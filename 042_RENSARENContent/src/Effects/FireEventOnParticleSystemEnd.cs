/*
 * Fires a named timeline event once every observed particle system has stopped being alive.
 * Execute arms the watch by storing the timeline and setting mCount to the number of observed
 * objects. LateUpdate counts live systems each frame and, after at least one has been seen
 * playing, fires EventToFire on the frame that count reaches zero. The end is reported through
 * FireEvent rather than EffectFinished.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class FireEventOnParticleSystemEnd : MonoBehaviour, IVisualEffect
    {
        public string EventToFire;
        public GameObject[] ParticlesToObserve;
        
        private bool mWasAlive;
        private ITimeline mOwningTimeline;
        private int mCount;
        
        private void LateUpdate()
        {
            // An mCount of zero means disarmed: before Execute, after ResetAndDeactivate, or after
            // the event has fired.
            if (mCount <= 0 || ParticlesToObserve == null)
                return;

            int alive = 0;
            foreach (GameObject observed in ParticlesToObserve)
            {
                // Null entries and objects without a ParticleSystem count as not alive.
                ParticleSystem system = observed != null ? observed.GetComponent<ParticleSystem>() : null;
                if (system != null && system.isPlaying)
                    mWasAlive = true;
                if (system != null && system.IsAlive())
                    alive++;
            }

            if (!mWasAlive)
                return;
            mCount = alive;
            // Checking for exactly zero means the event fires once; the early return above
            // skips further frames.
            if (mCount != 0)
                return;

            mOwningTimeline.FireEvent(EventToFire);
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            mWasAlive = false;
            // An empty ParticlesToObserve array sets mCount to zero, so no event fires.
            mCount = ParticlesToObserve.Length;
        }

        public void ResetAndDeactivate()
        {
            mCount = 0;
        }
    }
}
