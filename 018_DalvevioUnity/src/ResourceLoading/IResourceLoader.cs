/*
 * Loads an asset of type T from a path; Object is UnityEngine.Object, since only UnityEngine is
 * imported.
 */
using UnityEngine;

namespace Dalvevio.Unity.ResourceLoading
{
    public interface IResourceLoader
    {
        T Load<T>(string path)
            where T : Object;
    }
}
