/*
 * Shakes the main camera along a fixed offset for a set duration, then restores its start position
 * and reports completion to the owning timeline.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
	public class ParticlesEffect : BaseEffect
	{
		public float speed = 1.0f;
		public Vector3 offset;
		public AnimationCurve ShakeLoop;
		public AnimationCurve blendCurve;
		public float Duration;
		private Vector3 startPosition;

		public Camera Cam;

		private float timer;

		protected override void EffectExecute()
		{
			Cam = Camera.main;
			if (Cam == null)
			{
				bActive = false;
				return;
			}
			startPosition = Cam.transform.localPosition;
			timer = 0;
		}

		private void Update()
		{
			if (!bActive) return;
			
			timer += Time.deltaTime;
			// Shake repeats every 1/speed seconds (speed 2, timer 0.75 reads it at 0.5);
			// blendCurve spans the whole duration.
			var offsetAmount = ShakeLoop.Evaluate(timer * speed%1f)*blendCurve.Evaluate(timer / Duration);
			Cam.transform.localPosition = startPosition + offset * offsetAmount;
			if (timer >= Duration)
			{
				// Restoring the saved position leaves no leftover offset.
				Cam.transform.localPosition = startPosition;
				bActive = false;
				
				OwningTimeline.EffectFinished(this);
			}
		}
	}
}
