/*
 * Turns the target controller's object to face a direction, either at once or gradually. Execute
 * picks a reference point from the source controller, the target controller or the target world
 * position. It turns that into a flat direction from the object, or asks
 * AVisualEffectHelper.GetTargetDirection for one, and finishes early on missing data or an
 * unusable setting. Update then steps the forward vector toward the direction until it stops
 * changing.
 */
using UnityEngine;

// ReSharper disable InconsistentNaming

namespace RENSAREN.UnityCommons.Effects {
	public class RotateTowardDirectionEffect : AVisualEffect {
		public bool CalculateTargetSourceDirection;

		[Header("Source Data")]
		public EffectTarget EffectSource;

		private bool mStarted;
		private Vector3 mTargetDirection;
		[Tooltip("Ignore Movespeed and execute instantly")]
		public bool RotateInstantly;

		[Header("Speed")]
		public float RotationSpeed = 1f;
		public AVisualEffectHelper.Direction TargetDirection;
		public bool UseTargetWorldPosition;

		protected override void Execute() {
			if (TargetObjectController == null) {
				Debug.LogError($"TargetObjectController is null for timeline {OwningTimeline}!", gameObject);
				FinishEffect();
				return;
			}
			var target = EffectSource == EffectTarget.Source
							 ? VisualEffectParameters.Source
							 : VisualEffectParameters.Target;
			var targetPos = Vector3.zero;
			if (UseTargetWorldPosition) {
				targetPos = VisualEffectParameters.TargetWorldPosition;
			}
			else {
				if (target == null) {
					Debug.LogError($"{EffectSource} is null for timeline {OwningTimeline}!", gameObject);
					FinishEffect();
					return;
				}
				targetPos = EffectSource == EffectTarget.Source
								? VisualEffectParameters.Source.WorldPosition
								: VisualEffectParameters.Target.WorldPosition;
			}


			// Heights are zeroed so the object turns only around the vertical axis; a point
			// straight above or below gives a zero direction, and the effect finishes without
			// rotating.
			if (CalculateTargetSourceDirection) {
				var targetPosition = new Vector3(targetPos.x, 0f, targetPos.z);
				var sourcePosition = new Vector3(TargetObjectController.WorldPosition.x, 0f, TargetObjectController.WorldPosition.z);
				mTargetDirection = targetPosition - sourcePosition;

				if (mTargetDirection == Vector3.zero) {
					FinishEffect();
					return;
				}
			}
			else {
				// World position combined with a helper direction is rejected, because the helper
				// branch is the only one that uses the chosen controller.
				if (!UseTargetWorldPosition) {
					mTargetDirection = AVisualEffectHelper.GetTargetDirection(gameObject, target, TargetDirection);
				}
				else {
					Debug.LogError($"{nameof(RotateTowardDirectionEffect)}: Not executable parameter combination chosen!", gameObject);
					FinishEffect();
					return;
				}
			}

			if (RotateInstantly) {
				SetRotation(mTargetDirection);
				FinishEffect();
				return;
			}
			mStarted = true;
		}

		private void Update() {
			if (!mStarted) return;

			var curRotation = TargetObjectController.GameObject.transform.forward;
			// RotationSpeed is in radians per second: at 1 and 60 fps, a 90° turn (about 1.57 rad)
			// takes roughly 94 frames. A zero magnitude delta keeps the forward vector at unit
			// length.
			var newRotation = Vector3.RotateTowards(curRotation, mTargetDirection, Time.deltaTime * RotationSpeed, 0f);
			SetRotation(newRotation);

			if (newRotation == curRotation) {
				FinishEffect();
				mStarted = false;
			}
		}

		private void SetRotation(Vector3 rotation) {
			TargetObjectController.GameObject.transform.rotation = Quaternion.LookRotation(rotation);
		}
	}
}
