/*
 * Tells the timeline the effect has finished once the observed particle systems are no longer
 * alive. Execute caches each observed object's ParticleSystem and sets mCount to their number.
 * LateUpdate then lowers mCount by one for each frame in which no system is alive and calls
 * EffectFinished when it reaches zero.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class ObserveParticleSystemEffect : MonoBehaviour, IVisualEffect
    {
        public GameObject[] ParticlesToObserve;

        private bool mWasAlive;
        private ITimeline mOwningTimeline;
        private int mCount;
        private List<ParticleSystem> mParticleSystems;

        private void LateUpdate()
        {
            if(mCount != 0)
            {
                // Seeing any system playing once arms the alive check below; until then every
                // frame counts down.
                if (!mWasAlive && mParticleSystems.Any(p => p.isPlaying))
                    mWasAlive = true;

                if (mWasAlive && mParticleSystems.Any(p => p.IsAlive()))
                    return;
                // Example: with three observed objects, mCount goes from 3 to 2 to 1 to 0 over
                // three quiet frames, and the timeline is notified on the third.
                mCount--;
                Debug.Log("mParticleSystems: " + mParticleSystems.Any(p => p.IsAlive()));
                Debug.Log("mcount:" + mCount );
                if (mCount != 0)
                    return;

                if (mOwningTimeline != null)
                    mOwningTimeline.EffectFinished(this);
            }
            
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {

            mOwningTimeline = owningTimeline;

            // With a null or empty array mCount keeps its value, so after a reset the effect stays
            // idle.
            if (ParticlesToObserve != null && ParticlesToObserve.Length > 0)
            {
                mCount = ParticlesToObserve.Length;
                mParticleSystems = ParticlesToObserve.Select(o => o.GetComponent<ParticleSystem>()).ToList();
            }


        }

        public void ResetAndDeactivate()
        {
            mCount = 0;
        }
    }
}
