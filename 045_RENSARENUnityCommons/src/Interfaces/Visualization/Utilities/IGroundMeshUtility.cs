/*
 * Finds where a 2D position meets the ground mesh.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Utilities
{
    public interface IGroundMeshUtility
    {
        IntersectionResult GetIntersectionAt(Vector2D position);
    }
}
