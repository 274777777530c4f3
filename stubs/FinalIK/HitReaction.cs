// Stand-in for RootMotion FinalIK's HitReaction: named hit points (on effectors of the
// FullBodyBipedIK, or on bones) that Hit() pushes by a force which then fades out over a curve.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class HitReaction : MonoBehaviour
    {
        [Serializable]
        public abstract class HitPoint
        {
            public string name;
            public Collider collider;
            /// <summary>Seconds that a hit takes to fade out.</summary>
            public float length = 0.3f;

            protected Vector3 mForce;
            protected Vector3 mPoint;
            protected float mTimer = float.PositiveInfinity;

            public bool inProgress { get { return mTimer < length; } }

            /// <summary>
            /// Hits start only through each HitPoint in this stub, and the collider field is never
            /// read. FinalIK's component offers Hit(collider, force, point), which starts the hit
            /// points whose collider matches.
            /// </summary>
            public void Hit(Vector3 force, Vector3 point)
            {
                mForce = force;
                mPoint = point;
                mTimer = 0f;
            }

            internal void Apply(HitReaction owner, float deltaTime)
            {
                if (!inProgress)
                    return;
                mTimer += deltaTime;
                // The weight falls linearly from 1 to 0 over length seconds, e.g. 0.5 at 0.15 s
                // with the default 0.3. FinalIK's HitReaction instead shapes each hit with
                // AnimationCurves, and their last key sets its length.
                float w = length > 0f ? 1f - Mathf.Clamp01(mTimer / length) : 0f;
                OnApply(owner, w);
            }

            protected abstract void OnApply(HitReaction owner, float weight);
        }

        /// <summary>A hit point that offsets effectors of the full body solver.</summary>
        [Serializable]
        public class HitPointEffector : HitPoint
        {
            public Recoil.RecoilOffset.EffectorLink[] effectorLinks = new Recoil.RecoilOffset.EffectorLink[0];

            protected override void OnApply(HitReaction owner, float weight)
            {
                if (owner.ik == null)
                    return;
                foreach (var link in effectorLinks)
                {
                    IKEffector e = link.effector == FullBodyBipedEffector.Body ? owner.ik.solver.bodyEffector
                        : link.effector == FullBodyBipedEffector.LeftHand ? owner.ik.solver.leftHandEffector
                        : link.effector == FullBodyBipedEffector.RightHand ? owner.ik.solver.rightHandEffector
                        : link.effector == FullBodyBipedEffector.LeftFoot ? owner.ik.solver.leftFootEffector
                        : link.effector == FullBodyBipedEffector.RightFoot ? owner.ik.solver.rightFootEffector
                        : null;
                    if (e != null)
                        e.position += mForce * (weight * link.weight);
                }
            }
        }

        /// <summary>A hit point that turns bones away from the hit.</summary>
        [Serializable]
        public class HitPointBone : HitPoint
        {
            public Transform[] bones = new Transform[0];
            public float angle = 10f;

            protected override void OnApply(HitReaction owner, float weight)
            {
                if (mForce.sqrMagnitude < 1e-8f)
                    return;
                foreach (Transform bone in bones)
                {
                    if (bone == null)
                        continue;
                    Vector3 axis = Vector3.Cross(mForce, bone.position - mPoint);
                    if (axis.sqrMagnitude < 1e-8f)
                        axis = Vector3.Cross(mForce, Vector3.up);
                    bone.rotation = Quaternion.AngleAxis(angle * weight * mForce.magnitude, axis.normalized) * bone.rotation;
                }
            }
        }

        public FullBodyBipedIK ik;
        public HitPointEffector[] effectorHitPoints = new HitPointEffector[0];
        public HitPointBone[] boneHitPoints = new HitPointBone[0];

        protected virtual void LateUpdate()
        {
            if (ik == null)
                ik = GetComponent<FullBodyBipedIK>();
            foreach (var h in effectorHitPoints)
                h.Apply(this, Time.deltaTime);
            foreach (var h in boneHitPoints)
                h.Apply(this, Time.deltaTime);
        }
    }
}
