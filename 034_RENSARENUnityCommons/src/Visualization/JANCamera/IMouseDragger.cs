/*
 * StartDrag begins a drag at a mouse position, and each later Drag turns a direction into a 2D
 * result.
 */
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public interface IMouseDragger
    {
        void StartDrag(Vector2D mousePosition);

        Vector2 Drag(Vector2D dragDirection);
    }
}
