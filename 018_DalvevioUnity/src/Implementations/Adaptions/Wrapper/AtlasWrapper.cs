using Dalvevio.Unity.Interfaces.Wrapper;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.Wrapper
{
    /// <summary>
    /// Holds the atlas component that widgets created from code take their sprites from; the atlas
    /// may be null when every widget comes from a prefab.
    /// </summary>
    public class AtlasWrapper : IAtlasWrapper
    {
        public AtlasWrapper(MonoBehaviour atlas)
        {
            WrappedAtlas = atlas;
        }

        public MonoBehaviour WrappedAtlas { get; private set; }
    }
}
