/*
 * Wraps an integer spawn group number as a value type, so it cannot be mixed up with plain ints or
 * spawn point numbers. Equality and hashing both use that number, which makes it usable as a
 * dictionary key.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public struct SpawnGroupId
    {
        private readonly int mSpawnGroupId;

        public SpawnGroupId(int spawnGroupId)
        {
            mSpawnGroupId = spawnGroupId;
        }

        public override bool Equals(object obj)
        {
            // Boxed values of other types, including a boxed int with the same number, compare
            // unequal.
            if ((obj == null) || (obj.GetType() != typeof (SpawnGroupId)))
            {
                return false;
            }
            return ((SpawnGroupId) obj).mSpawnGroupId == mSpawnGroupId;
        }

        public override int GetHashCode()
        {
            return mSpawnGroupId.GetHashCode();
        }

        public override string ToString()
        {
            return "[SpawnGroup:" + mSpawnGroupId + "]";
        }
    }
}
