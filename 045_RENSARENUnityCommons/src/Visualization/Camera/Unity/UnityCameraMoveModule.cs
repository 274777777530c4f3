/*
 * Tracks the camera position on its plane and moves it either at once or by easing in a pending
 * offset. Smoothed requests set or add to an accumulated move. Each Update applies a fixed
 * fraction of that move through the plane evaluator and subtracts it, so the remainder shrinks
 * geometrically.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Camera.Unity
{
	public class UnityCameraMoveModule : IUnityCameraMoveModule
	{
		/// <summary>
		/// Deviation range handed to the evaluator for immediate moves.
		/// </summary>
		private const float MAX_DEVIATION_RANGE = 0.01f;

		public Vector3 CurrentPosition { get; private set; }

		public Vector2D ProjectedPlanePosition
		{
			// The position the camera reaches once the pending move has been fully applied.
			get { return CurrentPosition.ToVector2D() + mAccumulatedMove; }
		}

		private readonly ICameraPlaneEvaluator mPlaneEvaluator;
		private readonly float mMoveSmoothingFactor;
		private Vector2D mAccumulatedMove;

		public UnityCameraMoveModule(ICameraPlaneEvaluator planeEvaluator, float movementSmoothingFactor, Vector3 startPosition)
		{
			mPlaneEvaluator = planeEvaluator;
			mMoveSmoothingFactor = movementSmoothingFactor;

			CurrentPosition = startPosition;
		}

		public void MoveBySmoothed(Vector2D amount)
		{
			mAccumulatedMove += amount;
		}

		public void Update(float delta)
		{
			// For example, with a factor of 0.2 and 10 units pending, this update moves 2 units
			// and leaves 8.
			var toInject = mAccumulatedMove * mMoveSmoothingFactor;
			// The frame delta is passed as the evaluator's maximum deviation range.
			CurrentPosition = mPlaneEvaluator.GetNearestPositionOnPlane(CurrentPosition, toInject, delta);
			mAccumulatedMove -= toInject;
		}

		public void MoveBy(Vector2D movementVector)
		{
			CurrentPosition = mPlaneEvaluator.GetNearestPositionOnPlane(CurrentPosition, movementVector, MAX_DEVIATION_RANGE);
		}

		public void MoveToSmoothed(Vector2D targetPosition)
		{
			// Replaces any pending move with the offset to the target instead of adding to it.
			mAccumulatedMove = targetPosition - CurrentPosition.ToVector2D();
		}
	}
}
