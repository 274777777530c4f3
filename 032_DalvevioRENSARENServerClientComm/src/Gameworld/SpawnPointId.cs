/*
 * Wraps an integer spawn point number. Its SpawnGroupId is the number divided by 100 in integer
 * division, so for example spawn points 1200 and 1299 both map to group 12.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public struct SpawnPointId
    {
        private readonly int mSpawnPointId;

        /// <summary>
        /// Explicit, so the raw number only comes out when the caller asks for it.
        /// </summary>
        public static explicit operator int(SpawnPointId spawnPointId)
        {
            return spawnPointId.mSpawnPointId;
        }

        public SpawnPointId(int spawnPointId)
        {
            mSpawnPointId = spawnPointId;
        }

        public SpawnGroupId SpawnGroupId
        {
            get { return new SpawnGroupId(mSpawnPointId/100); }
        }

        public override string ToString()
        {
            return "[SpawnPoint: " + mSpawnPointId + "]";
        }
    }
}
