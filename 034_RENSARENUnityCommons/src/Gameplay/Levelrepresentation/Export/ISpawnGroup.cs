/*
 * A spawn group: a weight, a squad id with squad tag strings, spawn activities, and spawn points
 * returned by GetSpawnPoints.
 */
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface ISpawnGroup {
        int Weight { get; }
        string SquadID { get; }
        List<string> SquadTagStrings { get; }
        IEnumerable<EditorTriggerActivity> SpawnActivities { get; }
        IEnumerable<ISpawnPoint> GetSpawnPoints();
    }
}
