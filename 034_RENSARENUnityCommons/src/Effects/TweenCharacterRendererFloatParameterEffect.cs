/*
 * Drives one float property on every material of the controller's renderers along FloatCurve,
 * timed in seconds from Execute, until the curve's last key time. Execute enables the component so
 * Unity starts calling Update. At the end, FinishEffect disables it again and reports completion.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    public class TweenCharacterRendererFloatParameterEffect : AVisualEffect
    {
        [UsedImplicitly] public AnimationCurve FloatCurve;
        private float mDuration;
        private Material[] mMaterials;
        private float mTimeAccum;

        [UsedImplicitly] public string PropertyName;

        protected override void Execute()
        {
            List<Material> materials = new List<Material>();
            foreach (Renderer renderer in TargetObjectController.Components.Renderers)
            {
                Material[] rendererMaterials = renderer.materials;
                materials.AddRange(rendererMaterials);
            }
            mMaterials = materials.ToArray();

            // The duration is the time of the last key, so FloatCurve needs at least one key; keys
            // at 0 and 1.5 give 1.5.
            mDuration = FloatCurve[FloatCurve.keys.Length - 1].time;
            mTimeAccum = 0f;
            enabled = true;
        }

        [UsedImplicitly]
        private void Update()
        {
            mTimeAccum += Time.deltaTime;

            foreach (Material mat in mMaterials)
            {
                // The final frame sets the value at or past the last key before finishing.
                mat.SetFloat(PropertyName, FloatCurve.Evaluate(mTimeAccum));
            }

            if (mTimeAccum >= mDuration)
            {
                FinishEffect();
            }
        }

        /// <summary>
        /// This override skips the base Finished guard; disabling the component is what stops
        /// further reports.
        /// </summary>
        public override void FinishEffect()
        {
            enabled = false;
            OwningTimeline.EffectFinished(this);
        }
    }
}
