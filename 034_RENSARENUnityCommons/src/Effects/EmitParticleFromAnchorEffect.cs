/*
 * Instantiates a particle prefab at an anchor of the effect's controller and plays it. Before
 * playing, it can snap the instance's height to the anchor, offsets and rotates it, and can turn
 * it toward the Source. Completion is reported once the system is no longer alive, and LateUpdate
 * can keep the instance facing the Source every frame. OnFinish and ResetAndDeactivate both
 * destroy the instance; ResetAndDeactivate also stops it first and restores its recorded parent
 * when it was attached.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.Logging;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    internal class EmitParticleFromAnchorEffect : AVisualEffect
    {
        [UsedImplicitly] public string Anchor = string.Empty;
        [UsedImplicitly] public bool Attach = true;

        [UsedImplicitly] public bool ContinueLookingAtSource = false;
        [UsedImplicitly] public bool GroundHeight = false;
        [UsedImplicitly] public bool LookAtSource = false;
        private Transform mOldParent;
        private ParticleSystem mParticleSystem;
        private bool mStarted;
        private GameObject mParticleInstance;

        [UsedImplicitly] public GameObject ParticleEffect;
        [UsedImplicitly] public Vector3 Offset = Vector3.zero;
        [UsedImplicitly] public Vector3 Rotation = Vector3.zero;

        protected override void Execute()
        {
            mParticleInstance = Instantiate(ParticleEffect);

            mParticleSystem = mParticleInstance.GetComponent<ParticleSystem>();
            // A prefab without a ParticleSystem is reported as a timeline error and finishes right
            // away without playing anything.
            if (mParticleInstance == null || mParticleSystem == null)
            {
                this.TimelineErrorEvent("No Particle Effect found!");
                OwningTimeline.EffectFinished(this);
                return;
            }
            
            mOldParent = mParticleInstance.transform.parent;

            // An empty Anchor uses the controller's root transform instead of a named anchor.
            Transform anchor = string.IsNullOrEmpty(Anchor) ? TargetObjectController.GameObject.transform : TargetObjectController.Anchors.Get(Anchor);

            if(Attach)
            {
                mParticleInstance.AttachToParent(anchor);
            }
            else
            {
                mParticleInstance.AlignWithTransform(anchor);
            }

            if (GroundHeight)
            {
                // Both branches give the anchor's height, because a non-empty Anchor is what
                // anchor was fetched from, and only the y coordinate changes. Example: an instance
                // at (1, 0.2, 3) with an anchor at y 1.5 moves to (1, 1.5, 3).
                float anchorHeight = (string.IsNullOrEmpty(Anchor) == false) ? TargetObjectController.Anchors.Get(Anchor).position.y : anchor.position.y;
                mParticleInstance.transform.position = new Vector3(mParticleInstance.transform.position.x, anchorHeight, mParticleInstance.transform.position.z);
            }

            if (LookAtSource)
            {
                mParticleInstance.transform.LookAt(VisualEffectParameters.Source.GameObject.transform.position);
            }

            // Offset is added in local space, so it is relative to the anchor when attached and to
            // the world when the instance has no parent.
            mParticleInstance.transform.localPosition += Offset;
            // Multiplying on the right applies Rotation in the instance's own axes, after its
            // current orientation.
            mParticleInstance.transform.rotation = mParticleInstance.transform.rotation * Quaternion.Euler(Rotation);

            mParticleSystem.Play();
            mStarted = true;
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!mStarted)
                return;

            // Finishes either when the system has been destroyed or when it has no live particles
            // left.
            if (mParticleSystem != null && mParticleSystem.IsAlive())
                return;

            OnFinish();
        }

        [UsedImplicitly]
        private void LateUpdate()
        {
            if (!mStarted || !ContinueLookingAtSource || mParticleSystem == null)
                return;

            mParticleSystem.transform.LookAt(VisualEffectParameters.Source.GameObject.transform.position);
        }

        private void OnFinish()
        {
            if (mParticleInstance != null)
            {
                Destroy(mParticleInstance);
                mParticleInstance = null;
            }
            OwningTimeline.EffectFinished(this);
            mStarted = false;
        }

        public override void ResetAndDeactivate()
        {
            if(mParticleInstance != null)
            {
                // The instance is stopped and then destroyed, so reset effects do not leave it in
                // the scene.
                mParticleInstance.GetComponent<ParticleSystem>().Stop();
                if (Attach)
                {
                    mParticleInstance.transform.parent = mOldParent;
                }
                Destroy(mParticleInstance);
                mParticleInstance = null;
            }

            mStarted = false;
        }
    }
}
