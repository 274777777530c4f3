/*
 * Blends a named float parameter on every material of the assigned renderer from StartAlpha to
 * EndAlpha, shaped by BlendCurve over Duration seconds, then reports the effect finished. Without
 * a renderer it logs an error and finishes at once.
 */
using UnityEngine;

namespace RENSAREN.Content.Effects
{
	public class FadeMaterialFloatParam : BaseEffect
	{
        public Renderer Renderer;
		public float Duration;
		public string Param = "_Cutoff";
		public float StartAlpha = 1f;
		public float EndAlpha;
		public AnimationCurve BlendCurve;

		private float mTimeAccum;
		
		protected override void EffectExecute()
		{
            if (Renderer == null)
            {
                Debug.LogError("Alpha of FadeAlphaEffect is not set.");
                DeactivateMe();
                return;
            }

            mTimeAccum = 0f;
		}

		private void Update()
		{
            if (!bActive || Renderer == null)
                return;

            mTimeAccum += Time.deltaTime;

			// The curve output is the lerp factor, and Mathf.Lerp clamps it to 0..1.
			var value = Mathf.Lerp(StartAlpha, EndAlpha, BlendCurve.Evaluate(mTimeAccum/Duration));
            foreach (var mat in Renderer.materials)
			    mat.SetFloat(Param, value);

			if (mTimeAccum >= Duration)
				DeactivateMe();
		}

		private void DeactivateMe()
		{
			bActive = false;
			OwningTimeline.EffectFinished(this);
		}
	}
}
