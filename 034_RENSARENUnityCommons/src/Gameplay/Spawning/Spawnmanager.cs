/*
 * Spawn manager component that carries the serialized settings of one spawn trigger and exposes
 * them through ISpawnManager. Most of them are explicit interface members, so code holding the
 * interface sees read-only values while the inspector edits the public fields. Its spawn groups
 * are the Spawngroup components found on itself and its children. The Team value also drives spawn
 * point coloring in AutoSpawnMaterialColor.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Spawning
{
    [UsedImplicitly]
	[Core.Compatibility.Coverage.IgnoreForCoverage]
    public class Spawnmanager : AIdentifieableTriggerMonoBehaviour, ISpawnManager
    {
		[UsedImplicitly]
		public string Description;

        [UsedImplicitly]
        public List<int> Tags = new List<int>();

        [UsedImplicitly]
        public bool SuspendOnReactivate = true;

        /// <summary>
        /// Travels through ISpawnManager together with StatusValueId, StatusValueThreshold and
        /// StatusValueComparison; this component only stores these values and does not evaluate
        /// them.
        /// </summary>
        [UsedImplicitly]
        public bool OnlyWhenStatusValueReachesThreshold;

        [UsedImplicitly]
        public bool Periodic;

        [UsedImplicitly]
        public int SpawnDelay;

        [UsedImplicitly]
        public int SpawnPriority;

        [SerializeField]
        public StatusValueThresholdComparison StatusValueComparison;

        [UsedImplicitly]
        public int StatusValueId;

        [UsedImplicitly]
        public int StatusValueThreshold;

        /// <summary>
        /// AutoSpawnMaterialColor uses this as an index into TeamInfo, so values outside 0 to 7
        /// make that lookup throw.
        /// </summary>
        [UsedImplicitly]
        public int Team;
        
        /// <summary>
        /// Can be turned into a simulation TurnPhase with ConvertToTurnPhase.
        /// </summary>
        [UsedImplicitly]
        public SpawnPointTurnPhase TurnPhase;

		[SerializeField]
		public List<EditorTriggerActivity> DeathActivities = new List<EditorTriggerActivity>();

        [UsedImplicitly]
        public bool ParallelVisualization;

		bool ISpawnManager.ParallelVisualization
		{
            get { return this.ParallelVisualization; }
		}

		public IEnumerable<ISpawnGroup> GetSpawnGroups()
        {
            // The default GetComponentsInChildren includes this GameObject and skips inactive
            // children.
            return GetComponentsInChildren<Spawngroup>();
        }

        IEnumerable<int> ISpawnManager.Tags
        {
            get { return this.Tags; }
        }

        /// <summary>
        /// Public alias that returns SpawnDelay unchanged.
        /// </summary>
        public int Delay
        {
            get { return this.SpawnDelay; }
        }

        bool ISpawnManager.Periodic
        {
            get { return this.Periodic; }
        }

        bool ISpawnManager.SuspendOnReactivate
        {
            get { return this.SuspendOnReactivate; }
        }

        int ISpawnManager.Team
        {
            get { return this.Team; }
        }

        int ISpawnManager.SpawnPriority
        {
            get { return this.SpawnPriority; }
        }

        SpawnPointTurnPhase ISpawnManager.TurnPhase
        {
            get { return this.TurnPhase; }
        }

        bool ISpawnManager.OnlyWhenStatusValueReachesThreshold
        {
            get { return this.OnlyWhenStatusValueReachesThreshold; }
        }

        int ISpawnManager.StatusValueId
        {
            get { return this.StatusValueId; }
        }

        int ISpawnManager.StatusValueThreshold
        {
            get { return this.StatusValueThreshold; }
        }

        IEnumerable<EditorTriggerActivity> ISpawnManager.DeathActivities
        {
            get { return this.DeathActivities; }
        }

        StatusValueThresholdComparison ISpawnManager.StatusValueComparison
        {
            get { return this.StatusValueComparison; }
        }
    }
}
