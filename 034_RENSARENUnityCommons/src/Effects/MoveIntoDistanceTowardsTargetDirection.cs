/*
 * Moves the effect's target object to a point a set distance from the source or target entity in a
 * chosen direction, or to a given world position. Execute computes that point once. It then either
 * places the object there at once, or starts Update, which walks the object toward the point
 * horizontally at MoveSpeed units per second and finishes when a frame no longer moves it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Effects {
	public class MoveIntoDistanceTowardsTargetDirection : AVisualEffect {
		public bool CalculateSourceTargetDirection;
		[Header("Source Data")]
		public EffectTarget  EffectSource;
		[Tooltip("Ignore Movespeed and execute instantly")]
		public bool          MoveInstantly;
		public AVisualEffectHelper.Direction TargetDirection;
		[Header("Speed")]
		public float         MoveSpeed = 1f;
		public float         Distance  = 1f;
		[Tooltip("Use TargetWorldPosition and ignore 'Source Data'")]
		public bool          UseTargetWorldPosition;
		public bool          UseOriginalTargetWorldPosition;

		private bool    mStarted;
		private Vector3 mTargetPosition;


		protected override void Execute() {
			float distance = Distance;
			// Only the presence of the CheckIsSamePosition context parameter matters; its value is
			// discarded.
			if (VisualEffectParameters.Context.TryGetParameter<bool>("CheckIsSamePosition", out _)) {
				Animator animator = VisualEffectParameters.Target.GameObject.GetComponent<Animator>();

				if (animator != null
				    && animator.GetBool(AnimatorParameters.IsSamePosition.Name)) {
					// This only affects the current run; the serialized field keeps its value.
					distance = 0;
					Logger.Default.Info($"{nameof(MoveIntoDistanceTowardsTargetDirection)} | {OwningTimeline}: {nameof(Distance)} reset to zero due to isSamePosition check!");
				}
			}

			if (TargetObjectController == null) {
				Debug.LogError($"{nameof(TargetObjectController)} is null for timeline {OwningTimeline}!", gameObject);
				FinishEffect();
				return;
			}


			IUnityEntityController effectSource = EffectSource == EffectTarget.Source ? VisualEffectParameters.Source : VisualEffectParameters.Target;
			if (effectSource == null) {
				Debug.LogError($"{EffectSource} is null for timeline {OwningTimeline}!", gameObject);
				FinishEffect();
				return;
			}

			Vector3 targetDirection = AVisualEffectHelper.GetTargetDirection(gameObject, effectSource, TargetDirection);

			// Replaces the helper's direction with the unit vector from the chosen entity toward
			// the other one.
			if (CalculateSourceTargetDirection) {
				targetDirection = (EffectSource == EffectTarget.Source ? VisualEffectParameters.Target.WorldPosition - VisualEffectParameters.Source.WorldPosition : VisualEffectParameters.Source.WorldPosition - VisualEffectParameters.Target.WorldPosition).normalized;
			}

			bool   useTargetWorldPosition = UseOriginalTargetWorldPosition || UseTargetWorldPosition;
			Vector3 worldPosition = UseOriginalTargetWorldPosition
				? VisualEffectParameters.OriginalTargetWorldPosition
				: VisualEffectParameters.TargetWorldPosition;
			// For example, an entity at (0,0,0), direction (1,0,0) and distance 2 give (2,0,0).
			// Either world-position flag replaces this; the Original flag picks which position is
			// used.
			mTargetPosition = useTargetWorldPosition ? worldPosition : effectSource.WorldPosition + (targetDirection * distance);

			if (MoveInstantly) {
				TargetObjectController.WorldPosition = mTargetPosition;
				FinishEffect();
				return;
			}

			mStarted = true;
		}


		private void Update() {
			if (!mStarted) {
				return;
			}

			Vector3 sourcePosition = TargetObjectController.GameObject.transform.position;
			// Keeps the object's own height, so only x and z change.
			mTargetPosition.y = sourcePosition.y;
			Vector3 position = Vector3.MoveTowards(sourcePosition,
			                                       mTargetPosition,
			                                       Time.deltaTime * MoveSpeed);
			TargetObjectController.GameObject.transform.position = position;

			// Unity's Vector3 equality is approximate, so this ends when a step no longer moves
			// the object: on arrival, or at once if MoveSpeed is 0.
			if (position == sourcePosition) {
				FinishEffect();
				mStarted = false;
			}
		}
	}
}
