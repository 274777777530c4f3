/*
 * An immutable pair of grid vectors: the cell where an entity is placed on spawn and the direction
 * it faces.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public struct SpawnPosition
    {
        private readonly IntVector2D mSpawnPoint;
        private readonly IntVector2D mViewDirection;

        public SpawnPosition(IntVector2D spawnPoint, IntVector2D viewDirection)
        {
            mSpawnPoint = spawnPoint;
            mViewDirection = viewDirection;
        }

        public IntVector2D SpawnPoint
        {
            get { return mSpawnPoint; }
        }

        public IntVector2D ViewDirection
        {
            get { return mViewDirection; }
        }
    }
}
