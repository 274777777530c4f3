/*
 * Immutable event payload for starting a level: the level name, whether the start comes from a
 * savegame, and the snapshot storage to use, all fixed at construction.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events
{
  public class StartLevelEvent : IEvent
  {
    public readonly string LevelName;
    public readonly bool FromSavegame;
    public readonly ISavegameSnapshotStorage SnapshotStorage;

    public StartLevelEvent(string levelName, bool fromSavegame, ISavegameSnapshotStorage snapshotStorage)
    {
      LevelName = levelName;
      FromSavegame = fromSavegame;
      SnapshotStorage = snapshotStorage;
    }
  }
}
