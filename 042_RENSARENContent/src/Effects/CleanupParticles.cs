/*
 * Destroys its own game object and invokes the optional Callback once the attached particle system
 * has been seen playing and is no longer alive.
 */
using System;
using UnityEngine;


namespace RENSAREN.Content.Effects
{
    public class CleanupParticles : MonoBehaviour
    {
        private bool mWasAlive;

        public Action Callback { get; set; }

        private void LateUpdate()
        {
            if (particleSystem != null && particleSystem.isPlaying)
                mWasAlive = true;

            // A system not seen playing skips this return, so its object is destroyed on the first
            // LateUpdate.
            if (mWasAlive && (particleSystem == null || particleSystem.IsAlive()))
                return;

            Destroy(gameObject);
            if (Callback != null)
                Callback();
        }
    }
}
