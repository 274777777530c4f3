/*
 * Forwards instantiate and destroy to UnityEngine.Object's static methods, so callers can work
 * with IObjectWrapper instead.
 */
namespace RENSAREN.UnityCommons.Wrapper
{
    using UnityEngine;

    public class DefaultObjectWrapper : IObjectWrapper
    {
        public Object Instantiate(Object original)
        {
            return Object.Instantiate(original);
        }

        public void Destroy(Object instance)
        {
            // Object.Destroy waits until after the current frame's update before removing the
            // object.
            Object.Destroy(instance);
        }
    }
}
