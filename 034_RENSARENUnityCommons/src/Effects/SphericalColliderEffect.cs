/*
 * Spawns a kinematic sphere collider on the FXCollider layer at the target position or the target
 * object's position, and applies one explosion push to nearby rigidbodies. Update then grows the
 * sphere over Duration seconds and destroys it when progress reaches 1, then notifies the
 * timeline.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    [UsedImplicitly]
    internal class SphericalColliderEffect : AVisualEffect
    {
        [UsedImplicitly]
        public float Duration;

        [UsedImplicitly]
        public float EnvironmentForce;

        [UsedImplicitly]
        public float MaxRadius;

        private GameObject mColliderGO;
        private bool mStarted;
        private float mTimer;

        [UsedImplicitly]
        public bool UseTargetPosition;

        protected override void Execute()
        {
            mStarted = true;
            mTimer = Time.time;
            Vector3 pos = UseTargetPosition
                ? VisualEffectParameters.TargetWorldPosition
                : TargetObjectController.GameObject.transform.position;
            mColliderGO = new GameObject("ExplosionSphereCollider");
            mColliderGO.layer = LayerMask.NameToLayer("FXCollider");
            mColliderGO.transform.position = pos;
            mColliderGO.AddComponent<SphereCollider>();
            // The scale starts at zero, and Update sets it to progress × MaxRadius × 2. With the
            // default SphereCollider radius of 0.5, the world radius is progress × MaxRadius; for
            // example, MaxRadius 3 at halfway gives scale 3 and radius 1.5.
            mColliderGO.transform.localScale = Vector3.zero;
            Rigidbody rb = mColliderGO.AddComponent<Rigidbody>();
            rb.isKinematic = true;
            rb.useGravity = false;
            ApplyEnvironmentForce(pos);
        }

        private void ApplyEnvironmentForce(Vector3 position)
        {
            Collider[] colliders = Physics.OverlapSphere(position, MaxRadius);
            foreach (Collider col in colliders)
            {
                // GetComponent looks only at the collider's own GameObject, so a collider whose
                // Rigidbody sits on a parent gets no push.
                Rigidbody rigidbody = col.GetComponent<Rigidbody>();
                if (rigidbody != null)
                {
                    rigidbody.AddExplosionForce(EnvironmentForce, position, MaxRadius);
                }
            }
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!mStarted)
            {
                return;
            }
            float progress = (Time.time - mTimer)/Duration;
            // The last frame destroys the sphere instead of scaling it to its full size.
            if (progress >= 1f)
            {
                Destroy(mColliderGO);
                mStarted = false;
                OwningTimeline.EffectFinished(this);
            }
            else
            {
                mColliderGO.transform.localScale = Vector3.one*progress*MaxRadius*2;
            }
        }
    }
}
