/*
 * Flashes an overlay colour on every material of the target's renderers. The run lasts until the
 * time of the curve's last key. Each frame the curve is sampled at the elapsed seconds, and that
 * value blends OverlayColorStart toward OverlayColorEnd into each material's "_OverlayColor".
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    public class HitFlashEffect : AVisualEffect {
        public Color OverlayColorStart = new Color { r = 1, g = 1, b = 1, a = 0 };
        public Color OverlayColorEnd = new Color { r = 1, g = 1, b = 1, a = 1 };
    
        public AnimationCurve FlashEffectCurve;
        private float mDuration;
        private IEnumerable<Renderer> mRenderer;
        private bool mStarted;
        private float mTimeAccum;

        protected override void Execute() {
            mStarted = true;

            // Needs at least one key; the last key's time is the flash length in seconds.
            mDuration = FlashEffectCurve.keys[FlashEffectCurve.keys.Length - 1].time;
            mRenderer = TargetObjectController.Components.Renderers;
        }

        private void Update() {
            if (!mStarted) {
                return;
            }

            mTimeAccum += Time.deltaTime;

            // Sampled at elapsed seconds, not at a 0–1 ratio, so key times define real timing.
            float lerpFactor = FlashEffectCurve.Evaluate(mTimeAccum);
            Color targetColor = Color.Lerp(OverlayColorStart, OverlayColorEnd, lerpFactor);

            SetColor(targetColor);

            // The colour for the final frame is applied before finishing and is left on the
            // materials afterwards.
            if (mTimeAccum >= mDuration) {
                FinishEffect();
            }
        }

        private void SetColor(Color targetColor) {
            foreach (Renderer render in mRenderer) {
                // Unity's Renderer.materials gives per-renderer material instances, so the colour
                // does not touch shared assets.
                foreach (Material material in render.materials) {
                    material.SetColor("_OverlayColor", targetColor);
                }
            }
        }

        public override void FinishEffect() {
            base.FinishEffect();

            mStarted = false;
            mTimeAccum = 0;
        }
    }
}
