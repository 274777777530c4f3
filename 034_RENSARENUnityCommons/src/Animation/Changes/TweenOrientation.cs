/*
 * Turns the controller's forward direction toward a grid direction by tweening a 0-to-1 blend
 * factor and lerping between the start and target vectors.
 */
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation.Changes
{
	public class TweenOrientation : ATweenedValue
	{
		private readonly Vector3 mTargetDirection;
		private Vector3 mSourceDirection;

		public TweenOrientation(IntVector2D direction, float duration)
			: base(1f, duration)
		{
			// Both grid axes are negated; e.g. (1, 0) gives the target (-1, 0, 0).
			mTargetDirection = new Vector3(-direction.X, 0f, -direction.Y).normalized;
		}

		protected override float GetInitialValue()
		{
			// The start direction is captured here because the tweened value is only the blend
			// factor.
			mSourceDirection = CharacterController.ForwardDirection;
			return 0f;
		}

		protected override void SetValue(float value)
		{
			CharacterController.ForwardDirection = Vector3.Lerp(mSourceDirection, mTargetDirection, value);
		}
	}
}
