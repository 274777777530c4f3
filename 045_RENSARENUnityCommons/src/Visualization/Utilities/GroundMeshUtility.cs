/*
 * Finds the ground point below a 2D position by casting a ray straight down from a fixed height
 * onto the layer with the given name.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
	public class GroundMeshUtility : IGroundMeshUtility
	{
		private readonly float mSampleHeight;
		private readonly string mPlaneName;

		public GroundMeshUtility(float sampleHeight, string planeName)
		{
			mSampleHeight = sampleHeight;
			mPlaneName = planeName;
		}

		private int CameraPlaneLayer
		{
			// Turns the layer index into a single-bit mask; for example, layer 8 gives 256.
			get { return 1 << LayerMask.NameToLayer(mPlaneName); }
		}

		public IntersectionResult GetIntersectionAt(Vector2D position)
		{
			RaycastHit raycastHit;
			// The position's Y is used as world z, and a miss returns Vector3.zero with a false
			// flag.
			return UnityEngine.Physics.Raycast(new Vector3(position.X, mSampleHeight, position.Y), Vector3.down, out raycastHit,
				float.PositiveInfinity, CameraPlaneLayer)
				? new IntersectionResult(raycastHit.point, true)
				: new IntersectionResult(Vector3.zero, false);
		}
	}
}
