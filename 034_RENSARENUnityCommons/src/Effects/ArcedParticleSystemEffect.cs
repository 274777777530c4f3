/*
 * Flies a particle system from a source anchor to the target world position along a cubic Bézier
 * arc. Execute fixes the four control points and resets the timer. Update moves the projectile
 * according to SpeedCurve, fires an optional named event when the projectile is close to the end,
 * and on arrival stops emission and invokes the finish callback once. It reports the effect
 * finished only after all particles have died, and ResetAndDeactivate clears the flags so the
 * effect can run again.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	[UsedImplicitly]
	internal class ArcedParticleSystemEffect : AVisualEffect {
		private const float GOLDEN_RATIO = 1.618f;

		[UsedImplicitly]
		public string Anchor = string.Empty;

		[UsedImplicitly]
		public float Duration = 0.75f;

		[UsedImplicitly]
		public bool LookAtTarget;

		private Vector3 mArcPoint1;
		private Vector3 mArcPoint2;
		private bool mEarlyNotify;
		private Vector3 mEndPoint;
		private bool mHit;

		private bool mIsActive;
		private Vector3 mStartPoint;
		private float mTimer;

		[UsedImplicitly]
		public string NotifyEventName = string.Empty;

		[UsedImplicitly]
		public float NotifyBeforeHit;

		[UsedImplicitly]
		public ParticleSystem Projectile;

		[UsedImplicitly]
		public float SourceOffset;

		[UsedImplicitly]
		public AnimationCurve SpeedCurve = new AnimationCurve();

		[UsedImplicitly]
		public Vector3 TargetOffset = Vector3.zero;

		protected override void Execute() {
			mEndPoint = VisualEffectParameters.TargetWorldPosition + TargetOffset;
			// Falls back to the "handL" anchor when no anchor is configured.
			var anchor = string.IsNullOrEmpty(Anchor) ? "handL" : Anchor;
			mStartPoint = VisualEffectParameters.Source.Anchors.Get(anchor).position;
			var hitDir = mEndPoint - mStartPoint;

			Projectile.transform.position = mStartPoint + (hitDir.normalized*SourceOffset);

			// Both inner control points are raised by distance/1.618. For a start at (0,0,0) and
			// an end at (8,0,0), the lift is about 4.94, giving control points (2,4.94,0) and
			// (6,4.94,0).
			var yOffset = new Vector3(0.0f, Vector3.Distance(mStartPoint, mEndPoint)/GOLDEN_RATIO, 0.0f);
			mArcPoint1 = Vector3.Lerp(mStartPoint, mEndPoint, 0.25f) + yOffset;
			mArcPoint2 = Vector3.Lerp(mStartPoint, mEndPoint, 0.75f) + yOffset;

			if (LookAtTarget) {
				Projectile.transform.LookAt(mArcPoint1);
			}

			mIsActive = true;
			mTimer = 0;
		}

		[UsedImplicitly]
		private void Update() {
			if (!mIsActive) {
				return;
			}

			mTimer += Time.deltaTime;

			// SpeedCurve maps elapsed time over Duration to progress along the arc, so the curve's
			// value, not the elapsed time, decides when the end is reached.
			var curve = SpeedCurve.Evaluate(mTimer/Duration);

			// These three levels of lerps evaluate the cubic Bézier by de Casteljau's method; with
			// the points above and a curve value of 0.5, they give about (4,3.71,0).
			var position1 = Vector3.Lerp(mStartPoint, mArcPoint1, curve);
			var position2 = Vector3.Lerp(mArcPoint1, mArcPoint2, curve);
			var position3 = Vector3.Lerp(mArcPoint2, mEndPoint, curve);

			var position12 = Vector3.Lerp(position1, position2, curve);
			var position23 = Vector3.Lerp(position2, position3, curve);
			var exactPosition = Vector3.Lerp(position12, position23, curve);

			Projectile.transform.position = exactPosition;

			if (LookAtTarget) {
				Projectile.transform.LookAt(Vector3.Lerp(position2, position3, curve));
			}

			if (!mEarlyNotify && Vector3.Distance(Projectile.transform.position, mEndPoint) < NotifyBeforeHit) {
				OwningTimeline.FireEvent(NotifyEventName);
				mEarlyNotify = true;
			}

			// Arrival means a curve value within 0.001 of 1. mHit stops the callback from firing
			// again on later frames while the remaining particles fade.
			if (Math.Abs(curve - 1.0f) < 0.001f) {
				Projectile.Stop();
				if (!mHit) {
					VisualEffectParameters.InvokeFinishCallback();
					mHit = true;
				}

				if (!Projectile.IsAlive()) {
					mIsActive = false;
					OwningTimeline.EffectFinished(this);
				}
			}
		}

		public override void ResetAndDeactivate() {
			mIsActive = false;
			mHit = false;
			mEarlyNotify = false;

			Projectile.Stop();
			Projectile.Clear();
		}
	}
}
