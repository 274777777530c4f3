/*
 * Instantiates and destroys Unity objects; Object here is UnityEngine.Object.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Wrapper
{
    public interface IObjectWrapper
    {
        Object Instantiate(Object original);

        void Destroy(Object instance);
    }
}
