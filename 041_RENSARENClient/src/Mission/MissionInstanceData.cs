/*
 * Holds what a mission needs at start: the match configuration, the runtime level, whether the
 * mission resumes from a savegame, and the snapshot storage. The constructor sets each property
 * once, and the properties have no setters.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Matchmaking;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace RENSAREN.Client.Mission
{
    public class MissionInstanceData
    {
        public MissionInstanceData(MatchConfiguration matchConfiguration, IRuntimeLevel level, bool fromSavegame, ISavegameSnapshotStorage snapshotStorage)
        {
            MatchConfiguration = matchConfiguration;
            Level = level;
            FromSavegame = fromSavegame;
            SnapshotStorage = snapshotStorage;
        }

        public MatchConfiguration MatchConfiguration { get; }
        public IRuntimeLevel Level { get; }
        public bool FromSavegame { get; }
        public ISavegameSnapshotStorage SnapshotStorage { get; }
    }
}
