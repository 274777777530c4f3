using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    /// <summary>
    /// This places the splatter just outside the target's body anchor, on the side facing the
    /// source, then spins it about the hit direction so it reads upright from the active camera.
    /// </summary>
    [UsedImplicitly]
	internal class PositionBloodSplatterEffect : AVisualEffect
	{
        #region Public Fields

        /// <summary>
        /// The blood splatter gameobject to be positioned and activated in the effect
        /// </summary>
        [UsedImplicitly]
		public GameObject BloodSplatter;

        /// <summary>
        /// A random offset in degrees case the blood splatter position
        /// </summary>
        [UsedImplicitly]
		public int RandomOffsetDegree;

        #endregion

        #region Private Fields

        /// <summary>
        /// Private boolean stating is the timeline effect should start running.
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

			// The normal points from the target toward the source.
			var normal = sourcePosition - targetPosition;

			// Random
			var degrees = UnityEngine.Random.Range(-RandomOffsetDegree, RandomOffsetDegree);

			// The hit direction gets a random horizontal yaw. Integer Range excludes the upper
			// value, so an offset of 10 gives -10 to 9 degrees.
			normal = UnityEngine.Quaternion.Euler(UnityEngine.Vector3.up * degrees) * normal;

			// The splatter sits 0.6 units from the target's body anchor along the yawed normal.
			BloodSplatter.transform.position = targetPosition + (normal.normalized * 0.6f);

			BloodSplatter.transform.forward = -normal;

			var activeCameraTransform = VisualEffectParameters.ActiveCamera.Camera.transform;

			var cameraProjectedOnNormalPosition = BloodSplatter.transform.position + UnityEngine.Vector3.Project(activeCameraTransform.position - BloodSplatter.transform.position, normal);

			// Find out how much we should rotate around (the normal) direction to make sure the blood is always visible (towards up)
			var rotationAmount = UnityEngine.Vector3.Angle(activeCameraTransform.position - cameraProjectedOnNormalPosition, UnityEngine.Vector3.up); // Called y
			// This sign picks which way to roll, based on which side of the normal the camera
			// lies.
			var rotationDirection = Mathf.Sign(UnityEngine.Vector3.Dot(UnityEngine.Quaternion.Euler(UnityEngine.Vector3.up * 90) * normal, activeCameraTransform.position - cameraProjectedOnNormalPosition));

			// Rotate the shit around said amount around the normal axis to make it face camera where normal is up.
			BloodSplatter.transform.RotateAround(BloodSplatter.transform.position, normal, -rotationDirection * rotationAmount);
		}

        #endregion

        /// <summary>
        /// Unity update method.
        /// </summary>
        [UsedImplicitly]
		private void Update()
		{
			// The effect finishes on the first frame after Execute, which leaves the splatter
			// active.
			if (!mStarted)
			{
				return;
			}

			mStarted = false;

			OwningTimeline.EffectFinished(this);
		}
	}
}
