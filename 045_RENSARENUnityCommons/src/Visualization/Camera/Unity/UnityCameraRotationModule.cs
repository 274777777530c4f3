/*
 * Tracks camera rotation as a current angle plus a pending amount. Update eases the pending amount
 * in by a fixed fraction per call, while RotateBy and RotateTo change the angle at once.
 */
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

namespace RENSAREN.UnityCommons.Visualization.Camera.Unity
{
	public class UnityCameraRotationModule : IUnityCameraRotationModule
	{
		private readonly float mRotationSmoothingFactor;
		private float mAccumulatedRotation;

		public UnityCameraRotationModule(float rotationSmoothingFactor, float startRotation)
		{
			mRotationSmoothingFactor = rotationSmoothingFactor;
			CurrentRotation = startRotation;
		}

		public float ProjectedRotation
		{
			// The angle reached once the pending rotation has been fully applied.
			get { return CurrentRotation + mAccumulatedRotation; }
		}

		public float CurrentRotation { get; private set; }

		public void Update(float delta)
		{
			// For example, a factor of 0.5 with 90 pending rotates 45 now and leaves 45.
			var toRotate = mAccumulatedRotation*mRotationSmoothingFactor;
			CurrentRotation += toRotate;
			mAccumulatedRotation -= toRotate;
		}

		public void RotateBy(float angle)
		{
			// Leaves any pending smoothed rotation in place, so that rotation still applies on
			// top.
			CurrentRotation += angle;
		}

		public void RotateBySmoothed(float amount)
		{
			mAccumulatedRotation += amount;
		}

		public void RotateTo(float angle)
		{
			CurrentRotation = angle;
			mAccumulatedRotation = 0;
		}

		public void RotateToSmoothed(float angle)
		{
			// Overwrites the pending amount with the remaining difference to the target.
			mAccumulatedRotation = angle - CurrentRotation;
		}
	}
}
