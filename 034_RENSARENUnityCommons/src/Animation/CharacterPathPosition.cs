/*
 * Immutable path point for MoveTransform.MovePath: a world position, its grid cell, and a callback
 * that MoveTransform hands on to the matching spline point.
 */
using RENSAREN.Core.Compatibility.Math;
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation
{
    public struct CharacterPathPosition
    {
        public readonly Vector3 Position;
        public readonly Action Finished;
        public readonly IntVector2D GridPosition;

        public CharacterPathPosition(IntVector2D gridPosition, Vector3 position, Action finished)
        {
            Position = position;
            Finished = finished;
            GridPosition = gridPosition;
        }
    }
}
