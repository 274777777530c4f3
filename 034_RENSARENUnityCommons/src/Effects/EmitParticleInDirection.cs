/*
 * Plays an existing particle system from an anchor of the effect's controller, pointed toward the
 * other party, and reports completion once it is neither alive nor playing. Execute may reparent
 * the system to the anchor, so its parent is recorded first and put back when it finishes or on
 * ResetAndDeactivate.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    internal class EmitParticleInDirection : AVisualEffect
    {
        [UsedImplicitly] public string Anchor = string.Empty;
        private Transform mOldParent;
        private bool mStarted;
        [UsedImplicitly] public ParticleSystem ParticleSystem;
        [UsedImplicitly] public bool PlaceInWorld;

        protected override void Execute()
        {
            mStarted = true;
            // Recorded before the reparenting below.
            mOldParent = ParticleSystem.transform.parent;

            // Takes the party opposite TargetObjectController, so the forward direction points
            // from the controller toward it.
            var targetObj = (EffectTarget == EffectTarget.Target ? this.VisualEffectParameters.Target : this.VisualEffectParameters.Source).GameObject;
            Vector3 followUp = targetObj.transform.position - TargetObjectController.GameObject.transform.position;

            ParticleSystem.transform.forward = followUp;
            // PlaceInWorld leaves the system unparented; either way it starts at the anchor's
            // world position.
            ParticleSystem.transform.parent = PlaceInWorld ? null : TargetObjectController.Anchors.Get(Anchor);
            ParticleSystem.transform.position = TargetObjectController.Anchors.Get(Anchor).position;
            ParticleSystem.Play();
        }

        [UsedImplicitly]
        private void Update()
        {
            if(!mStarted)
                return;

            if(ParticleSystem.IsAlive() || ParticleSystem.isPlaying)
                return;

            ParticleSystem.transform.parent = mOldParent;
            OwningTimeline.EffectFinished(this);
            mStarted = false;
        }

        public override void ResetAndDeactivate()
        {
            ParticleSystem.transform.parent = mOldParent;
        }
    }
}
