/*
 * Destroys this object once its particle systems should have finished, waiting for the longest
 * emission duration plus start delay among ParticleParent alone or ParticleParent and its
 * children. ParticleParent falls back to this object's system; with none at all the object is
 * destroyed at once.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class MuzzleFlashParticleBehaviour : MonoBehaviour
    {
        float mDestroyDelay;
        public ParticleSystem ParticleParent;
        public bool WaitForChildren;

        // Use this for initialization
        void Start()
        {
            if (ParticleParent == null) ParticleParent = GetComponent<ParticleSystem>();

            if (ParticleParent != null)
            {
                ParticleSystem[] particleSystems;

                if (WaitForChildren)
                {
                    particleSystems = ParticleParent.GetComponentsInChildren<ParticleSystem>();
                }
                else
                {
                    particleSystems = new[] {ParticleParent.GetComponent<ParticleSystem>()};
                }

                foreach (var particleSystem in particleSystems)
                {
                    // E.g. duration 1 and start delay 0.2 give 1.2 s; only emission duration and
                    // delay are counted, not particle lifetime.
                    float duration = particleSystem.main.duration + particleSystem.startDelay;
                    if (duration > mDestroyDelay) mDestroyDelay = duration;
                }

                // mDestroyDelay starts at 0 and only grows, so the delay is never negative.
                GameObject.Destroy(gameObject, Mathf.Max(0, mDestroyDelay));
            }
            else
            {
                GameObject.Destroy(gameObject);
            }
        }
    }
}
