/*
 * Spawn group component whose spawn points are the Spawnpoint components on itself and its
 * children. It exposes its squad id, tags, weight and spawn activities through ISpawnGroup, mostly
 * as explicit interface members over the public fields.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Spawning
{
    [UsedImplicitly]
	[IgnoreForCoverage]
    public class Spawngroup : MonoBehaviour, ISpawnGroup
    {
        public List<EditorTriggerActivity> SpawnActivities = new List<EditorTriggerActivity>();

        [UsedImplicitly]
        public string SquadID = "Default";

        [UsedImplicitly]
        public List<string> SquadTagStrings = new List<string>(0);

        [UsedImplicitly]
        public int Weight = 1;

        public IEnumerable<ISpawnPoint> GetSpawnPoints()
        {
            // The default GetComponentsInChildren includes this GameObject and skips inactive
            // children.
            return GetComponentsInChildren<Spawnpoint>();
        }

        int ISpawnGroup.Weight
        {
            get { return this.Weight; }
        }

        string ISpawnGroup.SquadID
        {
            get { return SquadID; }
        }

        List<string> ISpawnGroup.SquadTagStrings
        {
            get { return SquadTagStrings; }
        }

        IEnumerable<EditorTriggerActivity> ISpawnGroup.SpawnActivities
        {
            get { return SpawnActivities; }
        }

        /// <summary>
        /// Returns the same list as SquadTagStrings, so a change made through either one shows in
        /// both.
        /// </summary>
        public List<string> TagsAsStrings
        {
            get { return SquadTagStrings; }
        }
    }
}
