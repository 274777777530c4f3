// Stand-in for Codify's interfaces of the generated view classes: a view over a GameObject,
// a view of a prefab (instantiated from Resources) and a view of a whole scene.
using UnityEngine;

namespace Codify
{
    public interface ICodifiedGameObject
    {
        GameObject gameObject { get; }
    }

    public interface ICodifiedPrefab
    {
    }

    public interface ICodifiedScene
    {
    }
}
