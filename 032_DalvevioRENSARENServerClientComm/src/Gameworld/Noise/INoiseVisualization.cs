/*
 * Creates a noise visual from a prefab name at a 3D world position.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Noise
{
    public interface INoiseVisualization
    {
        void Create(string prefab, Vector3D position);
    }
}
