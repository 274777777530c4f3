/*
 * Swaps the shader of every material on the first renderer under the target transform, which is
 * the source when none is set. It sets a color parameter on each material, then animates a float
 * parameter along BlendCurve over Duration before reporting completion.
 */
using UnityEngine;

namespace RENSAREN.Content.Effects
{
	public class ChangeMaterialEffect : BaseEffect
	{
	    public Transform TargetTransform;

		public Shader TargetShader;

		private bool mIsDebug;
		public float Duration;

		public AnimationCurve BlendCurve;

		public string FloatParameterName;
		public string ColorParameterName;
		public Color TargetColor;

		private Shader mOriginalShader;

		private float mCurrentValue;
		private float mTimeAccum;

		private Renderer TargetRenderer;


		protected override void EffectExecute()
		{
            if (TargetTransform == null)
				TargetTransform = Source.transform;

            TargetRenderer = TargetTransform.GetComponentInChildren<Renderer>();
			if (TargetRenderer == null)
			{
				DeactivateMe();
				return;
			}

			mOriginalShader = TargetRenderer.material.shader;

			foreach (var mat in TargetRenderer.materials)
			{
				mat.shader = TargetShader;
				mat.SetColor(ColorParameterName, TargetColor);
			}

			mTimeAccum = 0f;
			mCurrentValue = 0f;
		}

		private void Update()
		{
			if (!bActive || TargetRenderer == null)
				return;

			mTimeAccum += Time.deltaTime;
			// Normalized time passes 1 on the final frame, so the curve is sampled slightly past
			// its end just before DeactivateMe.
			mCurrentValue = BlendCurve.Evaluate(mTimeAccum/Duration);

			foreach (var mat in TargetRenderer.materials)
				mat.SetFloat(FloatParameterName, mCurrentValue);

			if (mTimeAccum >= Duration)
				DeactivateMe();
		}

		private void DeactivateMe()
		{
			bActive = false;
			// When mIsDebug is set, the timeline is not notified.
			if (this.mIsDebug)
				return;

			OwningTimeline.EffectFinished(this);
		}
	}
}
