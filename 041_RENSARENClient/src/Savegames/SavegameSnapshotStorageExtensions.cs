/*
 * Takes the snapshots of type TSnapshot from storage through RetrieveAndDelete and applies each to
 * the system in the order returned. TSnapshot appears in no parameter, so both type arguments must
 * be given explicitly.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility;

namespace RENSAREN.Client.Savegames
{
    public static class SavegameSnapshotStorageExtensions
    {
        public static void ApplySnapshots<TSystem, TSnapshot>(this ISavegameSnapshotStorage snapshotStorage, TSystem system)
            where TSnapshot : class
            where TSystem : ISnapshotable<TSnapshot>
        {
            foreach (TSnapshot snapshot in snapshotStorage.RetrieveAndDelete<TSnapshot>())
            {
                system.ApplySnapshot(snapshot);
            }
        }
    }
}
