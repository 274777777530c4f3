/*
 * Turns the source controller's object in the ground plane toward the target's current or original
 * world position. Execute lets a context parameter override UseOriginalTargetPosition, stores the
 * source and target positions and computes a normalized flat direction. Update then rotates the
 * object, instantly or at RotationSpeed, and finishes once the forward vector stops changing.
 * Debug events, when a list is present, record each step.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	public class RotateTowardTargetPositionEffect : AVisualEffect {
		private Vector3 mSourcePosition;

		private bool mStarted;

		private Vector3 mTargetDirection;
		private IntVector2D mTargetGridPosition;
		private Vector3 mTargetWorldPosition;

		[UsedImplicitly]
		public bool RotateInstantly;
		[UsedImplicitly]
		public float RotationSpeed;

		[UsedImplicitly]
		public bool UseOriginalTargetPosition;

		protected override void Execute() {
			DebugEvents?.Add(new DebugEvents.RotateTowardsTargetPositionDebugEvent("Started"));

			bool useOriginalPosition;
			// When present, the context value overwrites the serialized field, so it also stays in
			// effect for later runs.
			if (VisualEffectParameters.Context.TryGetParameter("UseOriginalTargetPosition", out useOriginalPosition)) {
				UseOriginalTargetPosition = useOriginalPosition;
				DebugEvents?.Add(new DebugEvents.RotateTowardsTargetPositionDebugEvent($"UseOriginalTargetPosition: {UseOriginalTargetPosition}"));
			}


			var sourceController = VisualEffectParameters.Source;
			mSourcePosition = sourceController.GameObject.transform.position;

			if (UseOriginalTargetPosition) {
				mTargetWorldPosition = VisualEffectParameters.OriginalTargetWorldPosition;
				mTargetGridPosition = VisualEffectParameters.OriginalTargetGridPosition;
			}
			else {
				mTargetWorldPosition = VisualEffectParameters.TargetWorldPosition;
				mTargetGridPosition = VisualEffectParameters.TargetGridPosition;
			}

			SetTargetDirection();
			DebugEvents?.Add(new DebugEvents.RotateTowardsTargetPositionDebugEvent("Use Update"));

			mStarted = true;
		}

		// Update is called once per frame
		[UsedImplicitly]
		private void Update() {
			if (!mStarted) {
				return;
			}
			// Even an instant turn is carried out here in Update, not in Execute.
			if (RotateInstantly) {
				mStarted = false;
				SetRotation(mTargetDirection);
				FinishEffect();
				return;
			}

			var curRotation = VisualEffectParameters.Source.GameObject.transform.forward;
			var newRotation = Vector3.RotateTowards(curRotation, mTargetDirection, Time.deltaTime * RotationSpeed, 0f);
			SetRotation(newRotation);

			if (newRotation == curRotation) {
				FinishEffect();
				mStarted = false;
			}
		}


		private void SetRotation(Vector3 rotation) {
			var gameObject = VisualEffectParameters.Source.GameObject;
			gameObject.transform.rotation = Quaternion.LookRotation(rotation);
		}

		private void SetTargetDirection() {
			// Y is dropped so only yaw changes: a source at (1,5,1) and a target at (4,0,5) give
			// (3,0,4), which normalizes to (0.6,0,0.8).
			var newSourcePos = new Vector3(mSourcePosition.x, 0f, mSourcePosition.z);
			var newTargetPos = new Vector3(mTargetWorldPosition.x, 0f, mTargetWorldPosition.z);

			mTargetDirection = newTargetPos - newSourcePos;
			mTargetDirection = mTargetDirection.normalized;
		}

		public override void ResetAndDeactivate() {
			mStarted = false;
		}

		public override void FinishEffect() {
			// The Finished check keeps the debug event from being recorded again when the effect
			// has already finished.
			if (!Finished) {
				DebugEvents?.Add(new DebugEvents.RotateTowardsTargetPositionDebugEvent("Finished"));
			}
			base.FinishEffect();
		}
	}
}
