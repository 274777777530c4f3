/*
 * Runs Final IK solvers by hand. Awake disables the full-body, look-at and aim components on the
 * same object, and LateUpdate then updates their solvers in a fixed order: look, aim, then full
 * body. A solver runs only while its weight is above FLOAT_EPSILON, and look and aim also need a
 * target. StartAiming sets a flag that lets the aim solver run whatever its weight.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RootMotion.FinalIK;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;
using UnityEngine.Serialization;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions
{
    [IgnoreForCoverage]
    public class UpdateFinalIKComponents : MonoBehaviour
    {
        public AnimationCurve AimCurve = AnimationCurve.EaseInOut(0f, 0f, 0.35f, 1f);
        public Transform LeftHandEffectorTarget;

        private bool mUpdateAim;
        private const float FLOAT_EPSILON = 0.01f;

        private FullBodyBipedIK mFullBodyIk;
        private LookAtIK mLookIk;
        private AimIK mAimIk;

        private float mT;

        public FullBodyBipedIK FullBodyBipedIK
        {
            get { return mFullBodyIk; }
        }

        private void Awake()
        {
            mFullBodyIk = GetComponent<FullBodyBipedIK>();
            // Disabled so the component does not solve on its own; only LateUpdate updates the
            // solver.
            if (mFullBodyIk != null)
                mFullBodyIk.enabled = false;

            mLookIk = GetComponent<LookAtIK>();
            if (mLookIk != null)
                mLookIk.enabled = false;

            mAimIk = GetComponent<AimIK>();
            if (mAimIk != null)
                mAimIk.enabled = false;

			VisibilityEventIntercepter.RegisterForDeactivation(gameObject,this);
		}

        private void LateUpdate()
        {
            if (mLookIk != null && mLookIk.solver.IKPositionWeight > FLOAT_EPSILON)
                if (mLookIk.solver.target != null)
                    mLookIk.solver.Update();

            if (mAimIk != null)
                if (mAimIk.solver.target != null)
                    if (mAimIk.solver.IKPositionWeight > FLOAT_EPSILON || mUpdateAim == true)
                    {
                        // mT counts seconds since StartAiming. The default curve reaches 1 at
                        // 0.35, so the flag clears after about 0.35 seconds.
                        mT = Mathf.Clamp01(mT + Time.deltaTime);
                        float transition = AimCurve.Evaluate(mT);
                        //Note: We don't use 'transition' as 'IKPositionWeight' since we want to have a discrete transition when changing.
                        mAimIk.solver.IKPositionWeight = 1f;
                        // Because the weight was just set to 1, the weight check keeps this block
                        // running after the flag clears. Nothing in this class lowers it again.
                        if (transition >= 1f)
                            mUpdateAim = false;

                        mAimIk.solver.Update();
                    }

            if (mFullBodyIk != null && mFullBodyIk.solver != null && mFullBodyIk.solver.IKPositionWeight > FLOAT_EPSILON)
            {
                // The left hand effector copies the target's position and rotation every frame,
                // just before the full-body solve.
                if(LeftHandEffectorTarget != null)
                {
                    mFullBodyIk.solver.leftHandEffector.position = LeftHandEffectorTarget.position;
                    mFullBodyIk.solver.leftHandEffector.rotation = LeftHandEffectorTarget.rotation;
                }
                mFullBodyIk.solver.Update();
            }
        }

        public void StartAiming()
        {
            mUpdateAim = true;
            mT = 0f;
        }

        public void EndAiming()
        {
            mUpdateAim = false;
        }
    }
}
