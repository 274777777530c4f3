/*
 * Spherical interpolation between two vectors by the factor t.
 */
using System.Linq;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public interface IVector3Utilities
    {
        Vector3 Slerp(Vector3 from, Vector3 to, float t);
    }
}
