/*
 * Fades the source's aim and look-at IK out after a skill ends, and finishes the effect only when
 * both the skill's end callback and the IK fade have completed. Execute caches the AimIK and
 * LookAtIK components, asks the source to end its skill with OnEndAimFinished as the callback, and
 * arms Update. Update waits DelayStart seconds, fades both solver weights from 1 to 0 over
 * Duration, then calls OnUpdateFinished to clear the recoil link, aim target and look override.
 * The two completion flags can be set in either order; whichever is set second calls FinishEffect.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RootMotion.FinalIK;
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class EndAim : AVisualEffect
    {
        public float Duration = 0.5f;
        public float DelayStart;

        private AimIK mAimIk;
        private bool mEndAimFinished;
        private bool mIkFinished;
        private LookAtIK mLookAtIk;
        private bool mStarted;
        private float mTimeAccum;

        #region implemented abstract members of AVisualEffect

        protected override void Execute()
        {
            mAimIk = VisualEffectParameters.Source.GameObject.GetComponent<AimIK>();
            mLookAtIk = VisualEffectParameters.Source.GameObject.GetComponent<LookAtIK>();

            // Both flags are reset before EndSkill so that a callback fired during that call is
            // still recorded.
            mEndAimFinished = false;
            mIkFinished = false;
            VisualEffectParameters.Source.EndSkill(OnEndAimFinished);

            // Blend out
            mTimeAccum = 0f;
            mStarted = true;
        }

        #endregion

        private void OnEndAimFinished()
        {
            mEndAimFinished = true;
            if (mIkFinished && mEndAimFinished)
            {
                FinishEffect();
            }
        }

        private void Update()
        {
            if (!mStarted)
            {
                return;
            }

            mTimeAccum += Time.deltaTime;
            if (mTimeAccum < DelayStart)
            {
                return;
            }

            // Blend out
            var ikWeight = Mathf.Lerp(1f, 0f, (mTimeAccum - DelayStart) / Duration);
            // Example: DelayStart 0.2, Duration 0.5 and mTimeAccum 0.45 give t = 0.5, so both
            // solvers get weight 0.5; Mathf.Lerp clamps t, so the weight stays between 0 and 1.
            mAimIk.solver.IKPositionWeight = ikWeight;
            mLookAtIk.solver.IKPositionWeight = ikWeight;

            // At DelayStart + Duration the faded weight is already 0; this step then does the
            // final cleanup.
            if (mTimeAccum >= Duration + DelayStart)
            {
                OnUpdateFinished();
            }
        }

        private void OnUpdateFinished()
        {
            // Remove aimik target
            var recoilComponent = VisualEffectParameters.Source.GameObject.GetComponent<Recoil>();
            if (recoilComponent != null)
            {
                recoilComponent.aimIK = null;
            }

            // Reset IK
            mAimIk.solver.IKPositionWeight = 0f;
            mLookAtIk.solver.IKPositionWeight = 0f;

            if (mAimIk.solver.target != null)
            {
                // The target GameObject is destroyed as well as unlinked, so it does not stay
                // behind in the scene.
                Destroy(mAimIk.solver.target.gameObject);
            }
            mAimIk.solver.target = null;
            mAimIk.solver.transform = null;

            var lookIkManager = VisualEffectParameters.Source.GameObject.GetComponentInChildren<LookIkManager>();
            if (lookIkManager != null)
            {
                lookIkManager.RemoveOverride(1f);
            }

            mTimeAccum = 0f;
            mIkFinished = true;
            // Clearing mStarted stops Update, so this cleanup runs once per Execute.
            mStarted = false;
            if (mIkFinished && mEndAimFinished)
            {
                FinishEffect();
            }
        }
    }
}
