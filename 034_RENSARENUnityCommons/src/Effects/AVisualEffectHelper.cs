using RENSAREN.UnityCommons.Animation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	/// <summary>
	/// Shared lookups for effects that move or turn an object relative to an entity.
	/// </summary>
	public abstract class AVisualEffectHelper {
		/// <summary>
		/// A direction seen from the entity, so Left is the entity's own left.
		/// </summary>
		public enum Direction {
			Forward,
			Backward,
			Left,
			Right
		}

		/// <summary>
		/// Turns the entity's facing into the chosen direction. Height is dropped, so the result
		/// lies flat and has length 1; an entity without a facing gives zero and a warning on the
		/// effect's object.
		/// </summary>
		public static Vector3 GetTargetDirection(GameObject effectObject, IUnityEntityController entity, Direction direction) {
			Vector3 forward = entity.ForwardDirection;
			forward.y = 0f;
			if (forward == Vector3.zero) {
				Debug.LogWarning($"{nameof(AVisualEffectHelper)}: entity has no forward direction.", effectObject);
				return Vector3.zero;
			}
			forward.Normalize();

			switch (direction) {
				case Direction.Backward:
					return -forward;
				case Direction.Left:
					// A quarter turn anticlockwise about the up axis.
					return new Vector3(-forward.z, 0f, forward.x);
				case Direction.Right:
					return new Vector3(forward.z, 0f, -forward.x);
				default:
					return forward;
			}
		}
	}
}
