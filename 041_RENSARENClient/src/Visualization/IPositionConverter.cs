/*
 * Maps a 2D plane position to a Unity Vector3 world position.
 */
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.Client.Visualization
{
    public interface IPositionConverter
    {
        Vector3 GetTargetPositionFromPlane(Vector2D targetPosition);
    }
}
