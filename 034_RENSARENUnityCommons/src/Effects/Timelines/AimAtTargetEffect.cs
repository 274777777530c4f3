/*
 * Turns the source character's aim and look IK toward a target point over a short ramp. Execute
 * takes the duration and target anchor from the effect context. LinkIkToTarget then builds an IK
 * target object at the target's anchor, or at the target world position, and hands it to the AimIK
 * solver, to any Recoil component and to any LookIkManager. Update raises both solvers' weights
 * from 0 to 1 across the duration and finishes once the duration plus DelayFinish has passed.
 * FinishEffect pins both weights at 1.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions;
using RootMotion.FinalIK;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class AimAtTargetEffect : AVisualEffect
    {
        /// <summary>
        /// Text matched as a substring against transform names under the source's "handR" anchor,
        /// to find the transform the AimIK solver aims with.
        /// </summary>
        public string AimTransformAnchorName = "aimTransform";
        public float DelayFinish = 0f;
        public string TargetAnchorName = "head";

        private AimIK mAimIk;
        private LookAtIK mLookAtIk;
        /// <summary>
        /// Ramp length in seconds; a "Duration" context parameter replaces it when present.
        /// </summary>
        private float mDuration = 0.3f;
        private bool mStarted;
        private float mTimeAccum;

        protected override void Execute()
        {
            if (VisualEffectParameters.Context.TryGetParameter<float>("Duration", out float dur))
            {
                mDuration = dur;
            }

            var hitArea = VisualEffectParameters.Context.Get<TargetHitAreaComponent>();
            // A hit area in the context overrides the inspector anchor, so the aim goes to the
            // part of the target that was hit.
            if (hitArea != null)
            {
                TargetAnchorName = hitArea.AnchorName;
            }

            LinkIkToTarget();

            mTimeAccum = 0f;
            mStarted = true;
        }

        private void LinkIkToTarget()
        {
            mAimIk = VisualEffectParameters.Source.GameObject.GetComponent<AimIK>();
            mLookAtIk = VisualEffectParameters.Source.GameObject.GetComponent<LookAtIK>();

            // A new GameObject serves as the IK target and is positioned once here, so it does not
            // follow the target afterwards.
            var ikTargetTransform = new GameObject("_AimIKTarget");
            var aimTransform = GetAimTransformInHandR();

            var target = VisualEffectParameters.Target;
            if (target != null)
            {
                var targetAnchor = target.Anchors.Get(TargetAnchorName);

                if (targetAnchor != null)
                {
                    ikTargetTransform.transform.position = targetAnchor.position;
                }
                else
                {
                    Debug.LogError($"Could not find anchor: {TargetAnchorName} in {target.GameObject.name}!", target.GameObject);
                    FinishEffect();
                    return;
                }
            }
            else
            {
                var targetPosition = VisualEffectParameters.TargetWorldPosition;
                ikTargetTransform.transform.position = new Vector3(targetPosition.x, targetPosition.y, targetPosition.z);
            }

            mAimIk.solver.target = ikTargetTransform.transform;
            mAimIk.solver.transform = aimTransform;

            var recoil = VisualEffectParameters.Source.GameObject.GetComponent<Recoil>();
            if (recoil != null)
            {
                recoil.aimIK = mAimIk;
            }

            var lookIkManager = VisualEffectParameters.Source.GameObject.GetComponentInChildren<LookIkManager>();
            if (lookIkManager != null)
            {
                lookIkManager.OverrideTransform(ikTargetTransform.transform, 0f);
            }
        }

        private Transform GetAimTransformInHandR()
        {
            // GetComponentsInChildren also returns the anchor itself, so the anchor can match too;
            // with no match the result is null.
            return VisualEffectParameters.Source.Anchors.Get("handR")
                                         .GetComponentsInChildren<Transform>()
                                         .FirstOrDefault(t => t.name.Contains(AimTransformAnchorName));
        }

        private void Update()
        {
            if (!mStarted)
            {
                return;
            }

            mTimeAccum += Time.deltaTime;

            // The weight is the elapsed fraction, so with a 0.3 s duration, 0.15 s in gives 0.5.
            // Past the duration it stops changing here, and FinishEffect sets it to 1.
            if (mTimeAccum <= mDuration)
            {
                var t = Mathf.Lerp(0f, 1f, Mathf.Clamp01(mTimeAccum / mDuration));
                mAimIk.solver.IKPositionWeight = t;
                mLookAtIk.solver.IKPositionWeight = t;
            }

            // With the default 0.3 s duration and DelayFinish 0.2, the effect finishes on the
            // first frame at or after 0.5 s.
            if (mTimeAccum >= mDuration + DelayFinish)
            {
                FinishEffect();
            }
        }

        public override void FinishEffect()
        {
            // Both weights stay at full strength after finishing, which leaves the character aimed
            // at the IK target.
            mAimIk.solver.IKPositionWeight = 1f;
            mLookAtIk.solver.IKPositionWeight = 1f;
            mTimeAccum = 0f;
            mStarted = false;
            base.FinishEffect();
        }
    }
}
