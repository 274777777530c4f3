/*
 * Resolves where a camera lands on a camera plane after a move, and falls back to a nearby border
 * point when the direct result is off the grid.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Camera.Unity
{
	public class ContinuousCameraPlaneEvaluator : ICameraPlaneEvaluator
	{
		private readonly ICameraPlane mCameraPlane;

		public ContinuousCameraPlaneEvaluator(ICameraPlane cameraPlane)
		{
			mCameraPlane = cameraPlane;
		}

		public Vector3 GetNearestPositionOnPlane(Vector3 startPosition, Vector2D movementVector, float maxDeviationRange)
		{
			var startingPosition = mCameraPlane.GetPosition(startPosition, movementVector);
			// If the moved position lies on the grid, it is returned unchanged.
			if (startingPosition.WasOnGrid)
				return startingPosition.Point;

			// Otherwise it steps from that point along the normalized move direction, scaled by
			// maxDeviationRange, to a neighboring border point. The same move is then projected
			// again from that border point.
			var neighboringPoint = mCameraPlane.GetNeighborBorderPoint(startingPosition.Point,
				Vector2D.Normalized(movementVector)*maxDeviationRange);
			return mCameraPlane.GetPosition(neighboringPoint, movementVector).Point;
		}
	}
}
