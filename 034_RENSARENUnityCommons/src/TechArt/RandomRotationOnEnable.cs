using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
	/// <summary>
	/// Assign this component to a gameobject and it will rotate it on start by a given range on x, y and z.
	/// 
	/// Example:
	/// RotationFrom = -10, 0, -10
	/// RotationTo = 10, 5, 10
	/// 
	/// This means, that it rotates the gameobject around the x-axis between -10 and 10, y-axis between 0 and 5 and z-axis between -10 and 10.
	/// </summary>
	[RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
	public class RandomRotationOnEnable : MonoBehaviour
	{
        [Tooltip("If set, the position is no adding to the current position but setting a new one")]
        public bool AbsoluteRotation = false;
		[Tooltip("The minimum rotation to spawn.")]
		public Vector3 RotationFrom;
		[Tooltip("The maximum rotation to spawn.")]
		public Vector3 RotationTo;

		/// <summary>
		/// When the component gets enabled, it rotates the gameobject.
		/// </summary>
		private void OnEnable()
		{
			// Euler degrees per axis, in local space.
			Vector3 pos = new Vector3(
							Random.Range(RotationFrom.x, RotationTo.x),
							Random.Range(RotationFrom.y, RotationTo.y),
							Random.Range(RotationFrom.z, RotationTo.z)
						);

            if (AbsoluteRotation)
            {
                transform.localEulerAngles = pos;
            }
            else
            {
                // Adds to the angles Unity reads back, which are normalised to 0..360, so -10
                // reads as 350. Repeated enables accumulate rotation.
                transform.localEulerAngles += pos;
            }
		}
	}
}
