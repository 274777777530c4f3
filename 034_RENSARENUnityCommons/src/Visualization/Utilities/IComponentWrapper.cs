/*
 * Wraps a Unity component, covariant in T, with IsNull to test the wrapped value.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
    public interface IComponentWrapper<out T> where T : Component
    {
        T Component { get; }

        bool IsNull();
    }
}
