using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
	/// <summary>
	/// Assign this component to a gameobject and it will translate it on start by a given range on x, y and z.
	/// 
	/// Example:
	/// PositionFrom = -10, 0, -10
	/// PositionTo = 10, 5, 10
	/// 
	/// This means, that it translates the gameobject along the x-axis between -10 and 10, y-axis between 0 and 5 and z-axis between -10 and 10.
	/// </summary>
	[RENSAREN.Core.Compatibility.Coverage.IgnoreForCoverage]
	public class RandomPositionOnEnable : MonoBehaviour
	{
        [Tooltip("If set, the position is no adding to the current position but setting a new one")]
        public bool AbsolutePosition = false;
		[Tooltip("The minimum position to spawn.")]
		public Vector3 PositionFrom;
		[Tooltip("The maximum position to spawn.")]
		public Vector3 PositionTo;

		/// <summary>
		/// When the component gets enabled, it translates the gameobject.
		/// </summary>
		private void OnEnable()
		{
			// Each axis is drawn independently, so a range from (-10, 0, -10) to (10, 5, 10) might
			// give (3.2, 1.1, -7.5).
			Vector3 pos = new Vector3(
				            Random.Range(PositionFrom.x, PositionTo.x),
				            Random.Range(PositionFrom.y, PositionTo.y),
				            Random.Range(PositionFrom.z, PositionTo.z)
			            );

            if (AbsolutePosition)
            {
                // Local space, relative to the parent.
                transform.localPosition = pos;
            }
            else
            {
                // Offsets accumulate: every re-enable adds a new random offset to the already
                // moved position.
                transform.localPosition += pos;
            }
		}
	}
}
