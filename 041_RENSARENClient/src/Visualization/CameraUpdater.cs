/*
 * Advances every camera controller once per update tick, passing each the scaled frame delta.
 */
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;

namespace RENSAREN.Client.Visualization
{
	public class CameraUpdater : IUpdatableSystem
	{
		private readonly ICameraController[] mCameraControllers;

		public CameraUpdater (params ICameraController[] cameraControllers)
		{
			mCameraControllers = cameraControllers;
		}

		public void Update (Core.Compability.Interfaces.Time.IDeltaTime delta)
		{
			// Controllers run in the order passed to the constructor; an empty list does nothing.
			foreach (var cameraController in mCameraControllers) 
			{
				cameraController.Update (delta.ScaledDeltaTime);
			}
		}
	}
}
