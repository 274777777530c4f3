/*
 * Fades the alpha of a scene Image found by name along FadeCurve. Nothing changes for DelayStart
 * seconds. The curve is then traversed over Duration seconds and its last value held for
 * DelayFinish seconds before finishing. Example: DelayStart 0.5, Duration 1, DelayFinish 0.5: at
 * mT 1.0 the curve is sampled at 0.5, and the effect finishes once mT reaches 2.0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    public class TweenImageAlphaEffect : AVisualEffect {
        public AnimationCurve FadeCurve;
        public string FadeObjectName = "FadeToBlackPanel";

        public float DelayStart = 0f;
        public float DelayFinish = 0f;

        public float Duration = 1f;

        private Image mImage;
        private bool mIsStarted;
        private float mT;
        private float mTotalDuration;

        protected override void Execute() {
            mT = 0f;
            // FindObjectsOfType returns only active objects, and the name must match exactly.
            mImage = FindObjectsOfType<Image>().FirstOrDefault(i => i.name == FadeObjectName);
            mTotalDuration = DelayStart + Duration + DelayFinish;

            if (mImage == null) {
                Debug.LogError($"{nameof(TweenImageAlphaEffect)}: fade object '{FadeObjectName}' not found!");
                FinishEffect();
                return;
            }

            Color right = mImage.color;
            // Alpha jumps to the curve's starting value at once, so the image already shows that
            // value during the start delay.
            right.a = FadeCurve.Evaluate(0f);
            mImage.color = right;

            mIsStarted = true;
        }

        private void Update() {
            if (!mIsStarted) {
                return;
            }

            mT += Time.deltaTime;

            if (mT < DelayStart) {
                return;
            }

            float t = (mT - DelayStart) / Duration;
            Color right = mImage.color;
            // Clamping holds the curve's end value through DelayFinish.
            right.a = FadeCurve.Evaluate(Mathf.Clamp01(t));
            mImage.color = right;

            if (mT >= mTotalDuration) {
                FinishEffect();
            }
        }
    }
}
