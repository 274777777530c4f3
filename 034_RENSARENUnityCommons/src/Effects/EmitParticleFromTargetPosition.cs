/*
 * Moves an existing particle system to the parameters' target world position plus an offset,
 * optionally turns it toward the Source, and plays it. Completion is reported once the system is
 * neither alive nor playing.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    internal class EmitParticleFromTargetPosition : AVisualEffect
    {
        private bool mStarted;
        [UsedImplicitly] public Vector3 PositionOffset = Vector3.zero;
        [UsedImplicitly] public ParticleSystem ParticleSystem;
        [UsedImplicitly] public Vector3 RotationOffset = Vector3.zero;
        [UsedImplicitly] public bool TowardsSource;

        protected override void Execute()
        {
            mStarted = true;
            ParticleSystem.transform.position = VisualEffectParameters.TargetWorldPosition + PositionOffset;
            if (TowardsSource)
            {
                ParticleSystem.transform.LookAt(VisualEffectParameters.Source.GameObject.transform.position);
                // RotationOffset is applied after LookAt, in the system's own axes, and is ignored
                // when TowardsSource is off.
                ParticleSystem.transform.rotation *= Quaternion.Euler(RotationOffset);
            }
            ParticleSystem.Play();
        }

        [UsedImplicitly]
        private void Update()
        {
            if(!mStarted)
                return;

            // Both checks must fail before completion, so a system that has stopped emitting but
            // still has particles keeps the effect running.
            if(ParticleSystem.IsAlive() || ParticleSystem.isPlaying)
                return;

            OwningTimeline.EffectFinished(this);
            mStarted = false;
        }

    }
}
