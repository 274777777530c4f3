/*
 * Flies a projectile transform along an arc from the source, or one of its named anchors, to the
 * environment's target world position, then signals the timeline. EffectExecute measures the
 * distance, derives the flight time from UnitsPerSecond and samples SpeedCurve into a table.
 * Update advances time and asks PositionForOffset for the current point and a slightly later one,
 * so the projectile faces its direction of travel. Horizontal progress is the running sum of speed
 * samples over their total, and height is HeightCurve scaled by MaxHeightOffset. DeactivateMe
 * fires the reached-target event and reports the effect finished.
 */
using System;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.Content.TechArt;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
	class BallisticProjectileEffect : BaseEffect
	{ 
		public Transform Projectile;

		float mDuration = 1f;

		private Vector3 StartPosition;
		private Vector3 EndPosition;

		public float MaxHeightOffset;

		public bool CalculateHeightPerDistance;
		public AnimationCurve HeightCurve;
		public float UnitsPerSecond;
		public AnimationCurve SpeedCurve;
		public int SampleRatePerUnit;

		public bool DisableProjectileOnImpact;
	    public string SourceAnchorName;

	    private int mSampleRate;
		private float mTimeAccum;
		private float mLookAtOffset;
		private float mCurveArea;

		private float[] mSampleResults;
		private float mSampleSum;

		protected override void EffectExecute()
		{
			if (!gameObject.activeSelf)
				gameObject.SetActive(true);

			Projectile.gameObject.SetActive(true);

			SetPositions();

			var dist = Vector3.Distance(StartPosition, EndPosition);

			// Example: points 12 units apart at 6 units per second give a 2 second flight, and at
			// 4 samples per unit the table holds 48 speed samples.
			mDuration = dist/UnitsPerSecond;
			mSampleRate = Mathf.RoundToInt(dist*SampleRatePerUnit);
			CalculateCurveArea();

			mLookAtOffset = 0.001f;
			mTimeAccum = 0f;
		}

		private void Update()
		{
			if (!bActive)
				return;

			mTimeAccum += Time.deltaTime;

			if (mTimeAccum >= mDuration)
			{
				mTimeAccum = mDuration;
				DeactivateMe();
			}

			// Time is clamped to the duration above, so the last frame draws the projectile at the
			// end of the path.
			var progress = mDuration > 0f ? mTimeAccum/mDuration : 1f;
			Projectile.position = PositionForOffset(progress);
			Projectile.LookAt(PositionForOffset(progress + mLookAtOffset));
		}

		private Vector3 PositionForOffset(float value)
		{
			var area = CalculateArea(value);
			// alpha is the fraction of the speed curve's total area covered so far, so high curve
			// values move the projectile faster. With no samples or a zero sum it is 1, which
			// places the projectile at the end.
			var alpha = mSampleSum > 0f ? area / mSampleSum : 1f;


			var dist = Vector3.Distance(StartPosition, EndPosition);
			var maxHeightOffset = MaxHeightOffset;
			if (CalculateHeightPerDistance)
				maxHeightOffset = MaxHeightOffset * dist;

			var x = Mathf.Lerp(StartPosition.x, EndPosition.x, alpha);
			var y = Mathf.Lerp(StartPosition.y, EndPosition.y, alpha) + (HeightCurve.Evaluate(alpha) * maxHeightOffset);
			var z = Mathf.Lerp(StartPosition.z, EndPosition.z, alpha);
			return new Vector3(x, y, z);
		}

		private void SetPositions()
		{
            if (Source == null)
            {
                DeactivateMe();
                return;
            }

            StartPosition = Source.transform.position;
            EndPosition = Environment.TargetWorldPosition.ToVector3();

		    if (!string.IsNullOrEmpty(SourceAnchorName))
		        StartPosition = Source.GetComponent<CharacterAnchorPoints>().FindAnchor(SourceAnchorName).transform.position;
		}

		private float LerpedValue(float start, float end, float evaluateValue)
		{
			return Mathf.Lerp(start, end, evaluateValue);
		}

		private void CalculateCurveArea()
		{
			mSampleResults = new float[mSampleRate];
			mSampleSum = 0f;
			for (var i = 0; i < mSampleRate; i++)
			{
				mSampleResults[i] = SpeedCurve.Evaluate((float) i/mSampleRate);
				mSampleSum += mSampleResults[i];
			}
		}

		private float CalculateArea(float target)
		{
			// Sums the first round(target * rate) samples and caps the count at the table size, so
			// the look-ahead point just past 1 stays in range. Example: with rate 48 and target
			// 0.5 it sums samples 0 to 23.
			var upperSumIndex = Mathf.Min(Mathf.RoundToInt(target*mSampleRate), mSampleRate);

			var areaSum = 0f;
			for (var i = 0; i < upperSumIndex; i++)
			{
				areaSum += mSampleResults[i];
			}

			return areaSum;
		}

		private void DeactivateMe()
		{
			bActive = false;
			if (DisableProjectileOnImpact)
				Projectile.gameObject.SetActive(false);

			OwningTimeline.FireEvent("OnEvent_projectileReachedTarget");
			OwningTimeline.EffectFinished(this);
		}
	}
}
