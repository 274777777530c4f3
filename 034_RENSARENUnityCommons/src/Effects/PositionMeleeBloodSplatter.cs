using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
	using Dalvevio.Core.Compatibility.Annotations.ReSharper;

	/// <summary>
	/// The blood splatter effect for melee hits.
	/// </summary>
	[UsedImplicitly]
	internal class PositionMeleeBloodSplatter : AVisualEffect
	{
		#region Public Fields

		/// <summary>
		/// Prefab for the blood splatter effect
		/// </summary>
		[UsedImplicitly]
		public GameObject BloodSplatter;

		/// <summary>
		/// The max offset of the blood splatter
		/// </summary>
		[UsedImplicitly]
		public int RandomOffsetDegree;

		/// <summary>
		/// We set this in deciding the size and direction for the splatter.
		/// </summary>
		[UsedImplicitly]
		public bool BackFacingSprite = true;

		#endregion

		#region Private Fields

		/// <summary>
		/// Private boolean stating is the logic should be started.
		/// </summary>
		private bool mStarted;

		#endregion

		#region Methods


		/// <summary>
		/// Method overriden by the child class for custom execution of the timeline data set.
		/// </summary>
		protected override void Execute()
		{
			BloodSplatter.SetActive(true);

			mStarted = true;

			var sourcePosition = VisualEffectParameters.Source.Anchors.Get("body").position;

			var targetPosition = VisualEffectParameters.Target.Anchors.Get("body").position;

			// The normal points from the target toward the source before the random yaw is added.
			var normal = sourcePosition - targetPosition;

			// Random
			var degrees = Random.Range(-RandomOffsetDegree, RandomOffsetDegree);

			normal = Quaternion.Euler(Vector3.up * degrees) * normal;

			var activeCameraTransform = VisualEffectParameters.ActiveCamera.Camera.transform;

			var targetCollider = VisualEffectParameters.Target.GameObject.GetComponent<CapsuleCollider>();

			// The offset scales with the target's capsule radius, so the target must have a
			// CapsuleCollider. A radius of 0.4 places the splatter 0.1 units out.
			BloodSplatter.transform.position = targetPosition + (normal.normalized * targetCollider.radius * 0.25f);

			// BackFacingSprite mirrors the camera's position through the splatter, so the sprite is
			// aimed away from the camera.
			var splatterPosition = BloodSplatter.transform.position;
			BloodSplatter.transform.LookAt(BackFacingSprite ? splatterPosition * 2f - activeCameraTransform.position : activeCameraTransform.position, normal);
		}

		#endregion

		/// <summary>
		/// Unity update method.
		/// </summary>
		private void Update()
		{
			if (!mStarted)
			{
				return;
			}

			// The effect finishes one frame after Execute.
			mStarted = false;
			OwningTimeline.EffectFinished(this);
		}
	}
}
