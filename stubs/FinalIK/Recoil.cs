// Stand-in for RootMotion FinalIK's Recoil: Fire() starts a kick whose strength follows the
// recoilWeight curve over time, scaled by the (randomized) magnitude; each frame the kick moves the
// linked effectors of the FullBodyBipedIK by the offsets and turns the aimed transform.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    public enum FullBodyBipedEffector { Body, LeftShoulder, RightShoulder, LeftThigh, RightThigh, LeftHand, RightHand, LeftFoot, RightFoot }

    public class Recoil : MonoBehaviour
    {
        [Serializable]
        public class RecoilOffset
        {
            [Serializable]
            public class EffectorLink
            {
                public FullBodyBipedEffector effector;
                public float weight = 1f;
            }

            /// <summary>The offset at full weight, in the character's space.</summary>
            public Vector3 offset;
            public EffectorLink[] effectorLinks = new EffectorLink[0];
        }

        public AimIK aimIK;
        public FullBodyBipedIK ik;
        public AnimationCurve recoilWeight = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.3f, 0f));
        public float magnitudeRandom = 0.1f;
        public Vector3 rotationRandom;
        public Vector3 handRotationOffset;
        public float blendTime;
        public RecoilOffset[] offsets = new RecoilOffset[0];

        private float mMagnitude;
        private float mTime = float.PositiveInfinity;
        private float mBlendWeight = 1f;
        private Quaternion mRandomRotation = Quaternion.identity;

        /// <summary>The kick's weight this frame (0 once it has run its course).</summary>
        public float weight { get; private set; }

        public bool isFinished { get { return mTime >= CurveLength(); } }

        public void Fire(float magnitude)
        {
            mMagnitude = magnitude + UnityEngine.Random.Range(-magnitudeRandom, magnitudeRandom);
            mRandomRotation = Quaternion.Euler(
                UnityEngine.Random.Range(-rotationRandom.x, rotationRandom.x),
                UnityEngine.Random.Range(-rotationRandom.y, rotationRandom.y),
                UnityEngine.Random.Range(-rotationRandom.z, rotationRandom.z));
            // A new kick during a running one blends in over blendTime instead of jumping.
            mBlendWeight = isFinished || blendTime <= 0f ? 1f : 0f;
            mTime = 0f;
        }

        private float CurveLength()
        {
            var keys = recoilWeight != null ? recoilWeight.keys : new Keyframe[0];
            return keys.Length > 0 ? keys[keys.Length - 1].time : 0f;
        }

        protected virtual void LateUpdate()
        {
            if (isFinished)
            {
                weight = 0f;
                return;
            }
            mTime += Time.deltaTime;
            if (mBlendWeight < 1f)
                mBlendWeight = Mathf.Clamp01(mBlendWeight + Time.deltaTime / blendTime);
            weight = recoilWeight.Evaluate(Mathf.Min(mTime, CurveLength())) * mMagnitude * mBlendWeight;
            if (isFinished)
                weight = 0f;
            Apply(weight);
        }

        private void Apply(float w)
        {
            if (ik == null)
                ik = GetComponent<FullBodyBipedIK>();
            if (ik != null && offsets != null)
            {
                foreach (RecoilOffset o in offsets)
                {
                    Vector3 worldOffset = transform.rotation * o.offset * w;
                    foreach (RecoilOffset.EffectorLink link in o.effectorLinks)
                    {
                        IKEffector e = Effector(ik.solver, link.effector);
                        if (e != null)
                            e.position += worldOffset * link.weight;
                    }
                }
            }
            if (aimIK != null && aimIK.solver.transform != null)
            {
                Quaternion kick = mRandomRotation * Quaternion.Euler(handRotationOffset);
                Transform aimed = aimIK.solver.transform;
                aimed.rotation = Quaternion.Slerp(Quaternion.identity, kick, Mathf.Clamp01(Mathf.Abs(w))) * aimed.rotation;
            }
        }

        private static IKEffector Effector(IKSolverFullBodyBiped solver, FullBodyBipedEffector effector)
        {
            switch (effector)
            {
                case FullBodyBipedEffector.Body: return solver.bodyEffector;
                case FullBodyBipedEffector.LeftHand: return solver.leftHandEffector;
                case FullBodyBipedEffector.RightHand: return solver.rightHandEffector;
                case FullBodyBipedEffector.LeftFoot: return solver.leftFootEffector;
                case FullBodyBipedEffector.RightFoot: return solver.rightFootEffector;
                // Shoulder and thigh links get null in this stub, so offsets linked to them move
                // nothing. In FinalIK the full-body biped solver has an effector for each of the
                // nine values, so those offsets move the shoulders and thighs too.
                default: return null;
            }
        }
    }
}
