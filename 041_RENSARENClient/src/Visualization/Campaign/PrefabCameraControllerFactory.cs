using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Campaign
{
	/// <summary>
	/// Camera of a campaign mission (the online client's factory of the same name stands in
	/// RENSAREN.Client.Visualization.Camera): the level scene holds the game camera, whose component
	/// made the controller when it woke.
	/// </summary>
	public class PrefabCameraControllerFactory : IUnityCameraControllerFactory
	{
		public IUnityCameraController Create()
		{
			return Object.FindObjectOfType<GameCameraUnityComponent>().GetCameraController();
		}
	}
}
