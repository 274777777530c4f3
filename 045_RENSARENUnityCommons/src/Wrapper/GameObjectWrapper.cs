/*
 * Wraps a GameObject and reports its world position on the ground plane.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Wrapper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Wrapper
{
	public class GameObjectWrapper : IGameObjectWrapper
	{
		private readonly GameObject mGameObject;

		public GameObjectWrapper(GameObject gameObject)
		{
			mGameObject = gameObject;
		}

		public Vector2D WorldPosition
		{
			// World x and z become the 2D x and y, and height is dropped.
			get { return new Vector2D(mGameObject.transform.position.x, mGameObject.transform.position.z); }
		}
	}
}
