/*
 * A raycast outcome: whether it hit, the hit and collider positions, the raw RaycastHit, and a
 * typed component lookup returned as a wrapper.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
    public interface IRaycastResult
    {
        bool Successful { get; }

        Vector3 Position { get;  }

        Vector3 ColliderPosition { get; }

        RaycastHit RaycastHit { get; }

        IComponentWrapper<T> GetComponent<T>() where T : Component;
    }
}
