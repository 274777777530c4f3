/*
 * Builds the serializable Level for the current scene by asking each injected exporter or finder
 * for its part. The map configuration exporter is required: without it no level is produced. Spawn
 * managers are converted here into a three-level tree of managers, groups and points. Each tree
 * level gets numeric IDs derived from its parent's ID and its own position. The public static
 * helpers turn editor trigger activities and activity groups into ActivityRef arrays. The
 * component behaviours and the spawn conversion both use these helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using SerializableIntVector2 = RENSAREN.Core.Compatibility.Serialization.SerializableIntVector2;
using SpawnGroupDefinition = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.SpawngroupDefinition;
using SpawnManagerDefinition = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.SpawnmanagerDefinition;
using SpawnPointDefinition = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.SpawnpointDefinition;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export
{
    public class DefaultLevelFactory : ILevelFactory
    {
        /// <summary>
        /// Each collaborator produces one section of the Level. All are assigned once by the
        /// constructor and only read afterwards.
        /// </summary>
        private readonly IAreaOfInterestExporter mAreaOfInterestExporter;
        private readonly IInteractiveObjectExporter mInteractiveObjectExporter;
        private readonly IBattleObjectivesExporter mBattleObjectivesExporter;
        private readonly INamedAreaExporter mNamedAreaExporter;
        private readonly IMapConfigurationExporterFinder mMapConfigurationExporterFinder;
        private readonly IMovementTriggerExporter mMovementTriggerExporter;
        private readonly ISpawnManagerFinder mSpawnManagerFinder;
        private readonly ITickTriggerComponentExporter mTickTriggerComponentExporter;
        private readonly ITriggerScriptComponentExporter mTriggerScriptComponentExporter;
        private readonly IWorldObjectsExporter mWorldObjectsExporter;

        public DefaultLevelFactory(
            IMapConfigurationExporterFinder mapConfigurationExporterFinder,
            ISpawnManagerFinder spawnManagerFinder,
            IMovementTriggerExporter movementTriggerExporter,
            IAreaOfInterestExporter areaOfInterestExporter, 
            ITickTriggerComponentExporter tickTriggerComponentExporter, 
            ITriggerScriptComponentExporter triggerScriptComponentExporter,
            IInteractiveObjectExporter interactiveObjectExporter, 
            INamedAreaExporter namedAreaExporter,
            IBattleObjectivesExporter battleObjectivesExporter,
			IWorldObjectsExporter worldObjectsExporter
		)
        {
            mMapConfigurationExporterFinder = mapConfigurationExporterFinder;
            mSpawnManagerFinder = spawnManagerFinder;
            mMovementTriggerExporter = movementTriggerExporter;
            mAreaOfInterestExporter = areaOfInterestExporter;
            mTickTriggerComponentExporter = tickTriggerComponentExporter;
            mTriggerScriptComponentExporter = triggerScriptComponentExporter;
            mInteractiveObjectExporter = interactiveObjectExporter;
            mNamedAreaExporter = namedAreaExporter;
            mBattleObjectivesExporter = battleObjectivesExporter;
			mWorldObjectsExporter = worldObjectsExporter;
		}

        /// <summary>
        /// Returns null when no single map configuration exists. LevelExporter then writes nothing.
        /// Otherwise every Level property is filled from one collaborator call, evaluated in the
        /// order listed.
        /// </summary>
        public Level CreateLevel(GridViewModel gridViewModel)
        {
            // The finder returns null both when no configuration is found and when more than one
            // is found. Both cases abort the export.
            var mapConfigurationExporter = mMapConfigurationExporterFinder.Find();
            if (mapConfigurationExporter == null)
            {
                return null;
            }

            // The grid is serialized before the initializer runs. InteractiveObjects and
            // WorldObjects still read the same gridViewModel, not the serialized grid.
            var grid = gridViewModel.CreateSerializableGrid();
            return new Level
            {
                Grid = grid,
                SpawnManagers = GetSpawnManagerDefinitions(),
                VictoryConditions = mapConfigurationExporter.ExportTeamVictoryCondition(),
                MovementTriggerDefinitions = mMovementTriggerExporter.ExportAll(),
                AreaOfInterestDefinitions = GetAreaOfInterestDefinitions(),
                TeamDefinitions = mapConfigurationExporter.ExportTeamDefinitions(),
                TickTriggerDefinitions = GetTickTriggerDefinitions(),
                TriggerScriptDefinitions = mTriggerScriptComponentExporter.ExportTriggerScriptDefinitions(),
                IsWorldMap = mapConfigurationExporter.IsWorldMap,
                InteractiveObjects = mInteractiveObjectExporter.Export(gridViewModel),
                WholeMapVisible = mapConfigurationExporter.WholeMapVisible,
                BattleStartAudioEvents = mapConfigurationExporter.BattleStartAudioEvents,
                BattleEndAudioEvents = mapConfigurationExporter.BattleEndAudioEvents,
                NamedAreas = mNamedAreaExporter.ExportAllAreas(),
                BattleObjectives = mBattleObjectivesExporter.Export(),
				WorldObjects = mWorldObjectsExporter.Export(gridViewModel),
				DisallowAutosave = mapConfigurationExporter.DisallowAutosave
			};
        }

        private AreaOfInterestDefinition[] GetAreaOfInterestDefinitions()
        {
            return mAreaOfInterestExporter.ExportAll();
        }

        private TickTriggerDefinition[] GetTickTriggerDefinitions()
        {
            return mTickTriggerComponentExporter.ExportTickTriggerDefinitions().ToArray();
        }

        private SpawnManagerDefinition[] GetSpawnManagerDefinitions()
        {
            // Managers are ordered by SpawnPriority before Select assigns indexes, so a manager's
            // numeric ID reflects its position after sorting, not the order the finder returned.
            return mSpawnManagerFinder.Find().OrderByAotCompatible(spawnmanager => spawnmanager.SpawnPriority)
                .Select(CreateSpawnManagerDefinition).ToArray();
        }

        /// <summary>
        /// Copies the manager's settings and nests its groups. The string Id from the manager and
        /// the numeric ID derived from the index are stored as two separate properties.
        /// </summary>
        private static SpawnManagerDefinition CreateSpawnManagerDefinition(ISpawnManager spawnManager,
            int spawnManagerIndex)
        {
            // IDs start at 1: the first manager after sorting gets 1, the third gets 3.
            var spawnManagerId = spawnManagerIndex + 1;
            return new SpawnManagerDefinition
            {
                Id = spawnManager.Id,
                SuspendedOnStart = spawnManager.SuspendedOnStart,
                OneShotTrigger = !spawnManager.Periodic,
                SuspendOnReactivate = spawnManager.SuspendOnReactivate,
                ID = spawnManagerId,
                Team = spawnManager.Team,
                Tags = spawnManager.Tags.ToArray(), 
                TurnPhase = spawnManager.TurnPhase.ConvertToTurnPhase(),
                StatusValueThreshold = GetStatusValueThreshold(spawnManager),
                DeathActivities = ConvertToActivityRefs(spawnManager.DeathActivities),
                SpawngroupDefinitions = spawnManager.GetSpawnGroups()
                    .Select((spawnGroup, spawnGroupIndex) =>
                        CreateSpawnGroupDefinition(spawnGroup, spawnManagerId, spawnGroupIndex)).ToArray(),
                Delay = spawnManager.Delay,
                ParallelVisualization = spawnManager.ParallelVisualization
            };
        }

        /// <summary>
        /// Produces a threshold only when OnlyWhenStatusValueReachesThreshold is set; otherwise the
        /// definition gets null and the id, value and comparison fields are ignored.
        /// </summary>
        private static StatusValueThreshold GetStatusValueThreshold(ISpawnManager spawnManager)
        {
            return spawnManager.OnlyWhenStatusValueReachesThreshold == false ? null : new StatusValueThreshold
            {
                Id = spawnManager.StatusValueId,
                Value = spawnManager.StatusValueThreshold,
                Comparison = spawnManager.StatusValueComparison
            };
        }

        private static SpawnGroupDefinition CreateSpawnGroupDefinition(ISpawnGroup spawnGroup, int spawnManagerId,
            int spawnGroupIndex)
        {
            // Group IDs embed the manager ID. For manager 2, group index 0 gives 2*100+0+1 = 201.
            // IDs stay distinct across managers while each manager has at most 100 groups.
            var spawnGroupId = spawnManagerId * 100 + spawnGroupIndex + 1;
            return new SpawnGroupDefinition
            {
                ID = spawnGroupId,
                Weight = spawnGroup.Weight,
                SquadTagStrings = spawnGroup.SquadTagStrings.ToList(),
                SquadID = spawnGroup.SquadID,
                SpawnActivities = ConvertToActivityRefs(spawnGroup.SpawnActivities),
                SpawnpointDefinitions = spawnGroup.GetSpawnPoints().Select((spawnPoint, spawnPointIndex) =>
                    CreateSpawnPointDefinition(spawnPoint, spawnGroupId, spawnPointIndex))
                    .OrderByDescendingAotCompatible(spawnPointDef => spawnPointDef.Priority).ToArray()
            };
        }

        private static SpawnPointDefinition CreateSpawnPointDefinition(
            ISpawnPoint spawnPoint,
            int spawnGroupId,
            int spawnPointIndex)
        {
            // A point ID embeds its group ID. For group 201, point index 2 gives 201*100+2+1 =
            // 20103. IDs stay distinct while each group has at most 100 points.
            SpawnPointDefinition spawnPointDefinition = new()
            {
                ID = spawnGroupId * 100 + spawnPointIndex + 1,
                Template = spawnPoint.Template,
                Priority = spawnPoint.SpawnPriority,
                Position = spawnPoint.Position,
                ViewDirection = spawnPoint.ViewDirection,
                DeathActivities = ConvertToActivityRefs(spawnPoint.DeathActivities),
                OnActivatedActivities = ConvertToActivityRefs(spawnPoint.OnActivatedActivities),
                OnDeactivatedActivities = ConvertToActivityRefs(spawnPoint.OnDeactivatedActivities),
                OnSpawnActivities = ConvertToActivityRefs(spawnPoint.OnSpawnActivities),
                IsPlayerSpawn = spawnPoint.IsPlayerSpawn,
                IsRoleSpawn = spawnPoint.IsRoleSpawn,
                RoleName = spawnPoint.RoleName,
                SpawnPointId = spawnPoint.SpawnPointId,
            };
            // A null BlockedGridCells list becomes an empty array, so consumers never see null
            // here. Each cell is cast to SerializableIntVector2.
            spawnPointDefinition.BlockedGridCells = spawnPoint.BlockedGridCells != null
                ? spawnPoint.BlockedGridCells.Select(s => (SerializableIntVector2)s).ToArray()
                : new SerializableIntVector2[0];
            spawnPointDefinition.UniqueGameObjectIdentifier = spawnPoint.UniquieGameObjectIdentifier;
            spawnPointDefinition.InteractionObjectOverride = spawnPoint.InteractiveObjectOverride;
            spawnPointDefinition.Condition = spawnPoint.Condition;
            spawnPointDefinition.Anchors = spawnPoint.GetAnchors();
            // Unlike BlockedGridCells, a null AdditionalComponents list stays null in the
            // definition.
            spawnPointDefinition.AdditionalComponents = spawnPoint.AdditionalComponents?.ToList();
            return spawnPointDefinition;
        }

        /// <summary>
        /// Converts each group and keeps its ParallelProcessing flag. Unlike ConvertToActivityRefs,
        /// it has no null check on the sequence itself, so items must not be null.
        /// </summary>
        public static TriggerActivityGroupDefinition[] ConvertTriggerActivityGroups(
            IEnumerable<TriggerActivityGroup> items)
        {
            return items.Select(triggerActivityGroup => new TriggerActivityGroupDefinition
            {
                ParallelProcessing = triggerActivityGroup.ParallelProcessing,
                TriggerActivities = ConvertToActivityRefs(triggerActivityGroup.TriggerActivities)
            }).ToArray();
        }

        /// <summary>
        /// Shared by spawn conversion and the component behaviours. A null input yields an empty
        /// array instead of throwing.
        /// </summary>
        public static ActivityRef[] ConvertToActivityRefs(IEnumerable<EditorTriggerActivity> triggerActivities)
        {
            List<ActivityRef> result = new();
            // For each activity, the numeric context entries and the string context entries are
            // each turned into a dictionary keyed by Id and passed to the builder in that order. A
            // duplicate Id within one list makes ToDictionary throw and stops the whole export.
            result.AddRange(triggerActivities?.Select(activity => new ActivityRefBuilder()
                                                                  .WithActivityId(activity.ActivityId)
                                                                  .WithContext(
                                                                      activity.ContextEntries.ToDictionary(
                                                                          a => a.Id,
                                                                          a => a.Value,
																		  new AotCompatibleComparer<string>()
																	  )
                                                                  ).WithContext(
                                                                      activity.StringContextEntries.ToDictionary(
                                                                          a => a.Id,
                                                                          a => a.Value,
																		  new AotCompatibleComparer<string>()
																	  )
                                                                  ).Build()) ?? Array.Empty<ActivityRef>());

            // The result is copied into a new array. Callers get an independent array, even when
            // the input was empty or null.
            return result.ToArray();
        }
    }
}
