/*
 * Holds an intersection point and whether it fell on the grid; both are fixed by the constructor.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Utilities
{
    public struct IntersectionResult
    {
        public IntersectionResult(Vector3 point, bool result) : this()
        {
            Point = point;
            WasOnGrid = result;
        }

        public Vector3 Point { get; private set; }
        public bool WasOnGrid { get; private set; }
    }
}
