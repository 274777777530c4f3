/*
 * Read-only record of a noise: where it happened, which entity made it, its type, an id and a
 * noise update index, all set once in the constructor and exposed through get-only properties.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class NoiseData
    {
        public IntVector2D Position { get; }
        public Entity NoisyEntity { get; }
        public NoiseType NoiseType { get; }

        public int Id { get; }
        public int NoiseUpdateIndex { get; }

        public NoiseData(IntVector2D position, Entity noisyEntity, NoiseType noiseType, int id, int noiseUpdateIndex)
        {
            Position = position;
            NoisyEntity = noisyEntity;
            NoiseType = noiseType;
            Id = id;
            NoiseUpdateIndex = noiseUpdateIndex;
        }
    }
}
