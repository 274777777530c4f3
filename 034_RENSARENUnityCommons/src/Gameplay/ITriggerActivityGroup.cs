/*
 * A group of editor trigger activities, with a flag that says whether the group processes them in
 * parallel.
 */
using System.Collections.Generic;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;

namespace RENSAREN.UnityCommons.Gameplay {
    public interface ITriggerActivityGroup {
        bool ParallelProcessing { get; }
        IEnumerable<EditorTriggerActivity> TriggerActivities { get; }
    }
}
