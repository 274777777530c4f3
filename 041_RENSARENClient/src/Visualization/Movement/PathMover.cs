/*
 * Moves a point along a queue of waypoints at constant speed. Each call turns deltaTime * Speed
 * into a distance to travel. It spends that distance waypoint by waypoint and sums the partial
 * moves into one step. Reached waypoints are dequeued, so the queue itself holds the progress, and
 * an empty queue means finished.
 */
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.Client.Interfaces.Movement;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.Client.Visualization.Movement
{
    public class PathMover : IPathMover
    {
        const float EPSILLON = .00001f;

        /// <summary>
        /// Consumed in place as waypoints are reached; the caller's queue shrinks with it.
        /// </summary>
        private readonly Queue<EvaluatedPathPosition> mPath;


        public float Speed { get; private set; }


        public PathMover(Queue<EvaluatedPathPosition> path, float speed)
        {
            mPath       = path;
            Speed       = speed;
        }

        public MovementStep CalculateStep(Vector2D worldPosition, float deltaTime)
        {
            if (HasFinished)
                return MovementStep.Empty;

            Vector2D       movementVector    = new Vector2D(0, 0);
            Vector2D       currentPosition   = worldPosition;

            // Example: Speed 2 and deltaTime 0.5 give distance 1. From (0,0) with waypoints
            // (0.4,0) and (3,0), the loop moves 0.4 and dequeues the first waypoint. It then moves
            // 0.6 toward the second, returning (1,0).
            float movementDistance = deltaTime * Speed;
            while (movementDistance > 0 && !HasFinished)
            {
                Vector2D    remainderVector     = mPath.Peek().Position - currentPosition;

                // consume all remaining distance (available) until target point is reached (dangerous, if deltaTime is too high)
                float movementDistanceAvailable = Mathf.Min(remainderVector.Abs(), movementDistance);

                // normalize against potential null-distance if we are already at the current target point
                float movementDistanceNormalized = Mathf.Max(remainderVector.Abs(), EPSILLON);
                // Unit direction times the distance used; the EPSILLON floor prevents division by
                // zero when already on the waypoint.
                Vector2D realMovementVector     = remainderVector * (1.0f / movementDistanceNormalized) * movementDistanceAvailable;

                movementVector      += realMovementVector;

                currentPosition     += realMovementVector;

                // Strict comparison: if the waypoint lies exactly at the remaining distance, it
                // stays queued and is dequeued on the next call, when its remainder is zero.
                if (remainderVector.Abs() < movementDistance)
                    mPath.Dequeue();

                movementDistance    -= movementDistanceAvailable;
            }

            return new MovementStep(movementVector);
        }

        public bool HasFinished
        {
            get
            {
                return mPath.Count == 0;
            }
        }

    }
}
