/*
 * Slides the effect's target object toward the other entity in step with a chosen animator's
 * current state. Execute records the start position and the state's normalized time. Update lerps
 * horizontally by the state's progress and stops once the rest of the state's first cycle has
 * passed or progress stops rising. The FinishEffect override snaps the object to the other
 * entity's full position unless DoNotSetFinalPosition is set.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.Animation;
using System.Collections;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
    public class MoveToEffectTargetNormalizedTime : AVisualEffect {
        private bool mStarted;
        private Animator mAnimator;
        private float mStartNormalizedTime;
        private float mMoveDuration;
        private Vector3 mSourcePosition;
        private IUnityEntityController mOppositeEntity;
        private float mOldNormalizedTime = float.MinValue;


        public EffectTarget AnimatorSource;
        public bool SetFinalPositionDelayed;
        public bool DoNotSetFinalPosition;


        protected override void Execute() {
            // Reset so the first Update's stall check cannot fire.
            mOldNormalizedTime = float.MinValue;
            // The other entity is whichever of Source and Target is not the controller being
            // moved.
            mOppositeEntity = (TargetObjectController == VisualEffectParameters.Target) 
                ? VisualEffectParameters.Source 
                : VisualEffectParameters.Target;

            if (mOppositeEntity != null) {
                mSourcePosition = TargetObjectController.WorldPosition;
                IUnityEntityController animatorSource = (AnimatorSource == EffectTarget.Source) 
                    ? VisualEffectParameters.Source 
                    : VisualEffectParameters.Target;

                if (animatorSource != null) {
                    mAnimator = animatorSource.GameObject.GetComponent<Animator>();
                    if (mAnimator != null) {
                        mStartNormalizedTime = mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;

                        // The share of the state's first cycle that remains; for example, a start
                        // of 0.25 gives 0.75. A start of 1 or more makes this zero or negative, so
                        // the first Update finishes.
                        mMoveDuration = 1f - mStartNormalizedTime;

                        mStarted = true;
                    }
                }
            }

            if (!mStarted) {
                FinishEffect();
            }
        }

        [UsedImplicitly]
        private void Update() {
            if (!mStarted) {
                return;
            }

            float normalizedTime = mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime - mStartNormalizedTime;

            // Progress that does not rise means the state restarted, changed or paused, which also
            // ends the move.
            if ((normalizedTime >= mMoveDuration) || (mOldNormalizedTime >= normalizedTime)) {
                if (!SetFinalPositionDelayed) {
                    FinishEffect();
                }
                else {
                    StartCoroutine(FinishEffectDelayed());
                }
                
                mStarted = false;

                return;
            }

            // For example, with a duration of 0.75, progress of 0.375 puts the object halfway; the
            // height stays at the start y.
            TargetObjectController.GameObject.transform.position = Vector3.Lerp(mSourcePosition,
                                                                                GetTargetPositionOnSourceHeight(),
                                                                                normalizedTime / mMoveDuration);

            mOldNormalizedTime = normalizedTime;
        }

        private IEnumerator FinishEffectDelayed() {
            yield return new WaitForEndOfFrame();
            FinishEffect();
        }

        public override void FinishEffect() {
            // This also runs when Execute could not start, so the snap happens without an animator
            // as long as the other entity exists.
            if (!DoNotSetFinalPosition && mOppositeEntity != null) {
                TargetObjectController.WorldPosition = mOppositeEntity.WorldPosition;
            }
            base.FinishEffect();
        }


        private Vector3 GetTargetPositionOnSourceHeight() {
            return new Vector3(mOppositeEntity.WorldPosition.x,
                               mSourcePosition.y,
                               mOppositeEntity.WorldPosition.z);
        }

    }
}
