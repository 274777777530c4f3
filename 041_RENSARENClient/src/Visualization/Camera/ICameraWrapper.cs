/*
 * Narrows camera access to a single screen-point-to-ray conversion.
 */
using UnityEngine;

namespace RENSAREN.Client.Visualization.Camera
{
	public interface ICameraWrapper
	{
		Ray ScreenPointToRay(Vector3 position);
	}
}
