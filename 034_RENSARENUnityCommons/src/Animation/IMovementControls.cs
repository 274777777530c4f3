/*
 * Base movement contract with a single operation: InstantMoveTo places a character at a grid cell
 * and world position with the given path properties, and takes a callback.
 */
using System;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation {
    public interface IMovementControls {
        void InstantMoveTo(IntVector2D gridPosition, Vector3 position, Action callback, PathPositionProperties properties);
    }
}
