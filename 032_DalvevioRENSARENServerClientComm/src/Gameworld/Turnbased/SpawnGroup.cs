/*
 * Describes a group of characters to spawn together, the activities run when the group spawns, and
 * the death activities kept for restoring a level. The group ID comes from the first spawn info's
 * spawn point.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class SpawnGroup
    {
        public IEnumerable<CharacterSpawnInfo> SpawnInfos { get; private set; }

        public IEnumerable<ActivityRef> SpawnActivities { get; private set; }

        /// <summary>
        ///     The ID of the spawn group
        /// </summary>
        public SpawnGroupId SpawnGroupId { get; private set; }

        /// <summary>
        ///     Any data needed when restoring a level.
        /// </summary>
        public SpawnGroup.SerializableData PersistentData { get; private set; }

        /// <summary>
        /// Parameterless constructor for serialization; it leaves every property unset.
        /// </summary>
        [UsedImplicitly]
        public SpawnGroup()
        {
        }

        public SpawnGroup(IEnumerable<CharacterSpawnInfo> spawnInfos, IEnumerable<ActivityRef> spawnActivities, IEnumerable<ActivityRef> deathActivities)
        {
            // Spawn infos are copied into a list, while both activity sequences are stored as
            // given.
            SpawnInfos = spawnInfos.ToList();
            SpawnActivities = spawnActivities;
            PersistentData = new SerializableData
            {
                DeathActivities = deathActivities
            };
            // Needs at least one spawn info; an empty sequence makes First throw
            // InvalidOperationException.
            SpawnGroupId = (SpawnInfos.First()).SpawnPointId.SpawnGroupId;
        }

        /// <summary>
        /// Holds the data kept for restoring a level; currently this is only the death activities.
        /// </summary>
        public class SerializableData
        {
            public IEnumerable<ActivityRef> DeathActivities { get; set; }

            public SerializableData()
            {
            }
        }
    }
}
