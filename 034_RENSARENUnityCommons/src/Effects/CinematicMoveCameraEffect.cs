/*
 * Blends the game camera rig toward a reference object found by name over Duration seconds.
 * Execute takes the first GameCameraUnityComponent, finds its descendants named "Angle" and
 * "Distance", and stores their local pose. It then looks up the reference object and its children
 * of the same names. Update, gated by mStarted, blends root position and rotation, the Angle
 * rotation and the Distance position from the stored pose toward the reference, weighted by Curve.
 * When progress reaches 1 it sets the reference pose and finishes; a missing camera, name or
 * reference logs a warning and calls FinishEffect.
 */
using System.Linq;
using Dalvevio.Unity.Timelines;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Effects {
	public class CinematicMoveCameraEffect : AVisualEffect {
		private const string ANGLE_NAME = "Angle";

		private const string DISTANCE_NAME = "Distance";

		public float                 Duration = 1f;
		public AnimationCurve        Curve    = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		public string                ReferenceName;

		/// <summary>
		/// The camera rig: the root plus its first descendants named "Angle" and "Distance". The
		/// reference object is read with the same layout.
		/// </summary>
		private Transform mGameCameraRoot;
		private Transform mGameCameraAngle;
		private Transform mGameCameraDistance;

		private Vector3    mOriginalRootPosition;
		private Quaternion mOriginalRootRotation;
		private Quaternion mOriginalAngleRotation;
		private Vector3    mOriginalDistancePosition;

		private Transform mReferenceRoot;
		private Transform mReferenceAngle;
		private Transform mReferenceDistance;

		private bool  mStarted;
		private float mT;


		protected override void Execute() {
			GameCameraUnityComponent gameCamera = Resources.FindObjectsOfTypeAll<GameCameraUnityComponent>().FirstOrDefault();
			if (gameCamera != null) {
				mGameCameraRoot = gameCamera.gameObject.transform;
				// Searches the root and its active descendants; the first Transform with the
				// matching name wins.
				mGameCameraAngle = mGameCameraRoot.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == ANGLE_NAME);
				mGameCameraDistance = mGameCameraRoot.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == DISTANCE_NAME);

				// The start pose is saved as values; each frame lerps from it.
				mOriginalRootPosition = mGameCameraRoot.localPosition;
				mOriginalRootRotation = mGameCameraRoot.localRotation;
				mOriginalAngleRotation = mGameCameraAngle.localRotation;
				mOriginalDistancePosition = mGameCameraDistance.localPosition;
			} else {
				Logger.Default.Warning($"{nameof(CinematicMoveCameraEffect)}, {nameof(Execute)}:  Could not find {nameof(GameCameraUnityComponent)}!");
				FinishEffect();
			}

			// mStarted, which lets Update run, is set only on the path where the reference object
			// is found by name.
			if (!string.IsNullOrEmpty(ReferenceName)) {
				GameObject reference = GameObject.Find(ReferenceName);
				if (reference != null) {
					mReferenceRoot = reference.transform;
					mReferenceAngle = mReferenceRoot.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == ANGLE_NAME);
					mReferenceDistance = mReferenceRoot.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == DISTANCE_NAME);

					mStarted = true;
				} else {
					Logger.Default.Warning($"{nameof(CinematicMoveCameraEffect)}, {nameof(Execute)}: Could not find camera reference {ReferenceName}!");
					FinishEffect();
				}
			} else {
				Logger.Default.Warning($"{nameof(CinematicMoveCameraEffect)}, {nameof(Execute)}: {nameof(ReferenceName)} is null or empty!");
				FinishEffect();
			}
		}


		private void Update() {
			if (!mStarted) {
				return;
			}

			mT += Time.deltaTime;
			// Normalized progress, clamped to 0..1. For example, Duration 2 and 0.5 s elapsed give
			// t = 0.25, which Curve then reshapes into the blend weight.
			float t = Mathf.Clamp01(mT / this.Duration);
			float value = this.Curve.Evaluate(t);

			// Reference values are read every frame, so a reference that moves during the effect
			// is followed.
			this.mGameCameraRoot.localPosition = Vector3.Lerp(this.mOriginalRootPosition, this.mReferenceRoot.localPosition,value);
			this.mGameCameraRoot.localRotation = Quaternion.Lerp(this.mOriginalRootRotation, this.mReferenceRoot.localRotation, value);

			this.mGameCameraAngle.localRotation = Quaternion.Lerp(this.mOriginalAngleRotation, this.mReferenceAngle.localRotation, value);
			this.mGameCameraDistance.localPosition = Vector3.Lerp(this.mOriginalDistancePosition, this.mReferenceDistance.localPosition, value);

			// At the end the reference pose is set directly, so the final pose does not depend on
			// Curve ending at exactly 1.
			if (t >= 1f) {
				this.mGameCameraRoot.localPosition = this.mReferenceRoot.localPosition;
				this.mGameCameraRoot.localRotation = this.mReferenceRoot.localRotation;

				this.mGameCameraAngle.localRotation = this.mReferenceAngle.localRotation;
				this.mGameCameraDistance.localPosition = this.mReferenceDistance.localPosition;

				this.mStarted = false;
				this.FinishEffect();
			}
		}
	}
}
