/*
 * Holds the runtime description of a level. CreateFromSerializableLevel builds it from a
 * deserialized Level: it imports the serialized grid into a new GameGrid and copies the
 * definitions across, putting empty arrays in place of missing ones for most of them. The
 * properties with private setters can only be set by the constructor or by this factory, so after
 * creation they are read-only for callers.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class LevelData : ILevelData
    {
        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public string Name { get; private set; }
        public IGameGrid Grid { get; set; }
        public IEnumerable<ISpawnmanagerDefinition> SpawnManagerDefinitions { get; set; }
        public TeamVictoryConditions[] VictoryConditions { get; set; }
        public MovementTriggerDefinition[] MovementTriggerDefinitions { get; set; }
        public TickTriggerDefinition[] TickTriggerDefinitions { get; set; }
        public IAreaOfInterestDefinition[] AreaOfInterestDefinitions { get; set; }
        public TeamDefinition[] TeamDefinitions { get; set; }
        public TriggerScriptDefinition[] TriggerScriptDefinitions { get; private set; }
        public bool IsWorldMap { get; private set; }
        public bool WholeMapVisible { get; private set; }
        public InteractiveObjectDefinition[] InteractiveObjects { get; private set; }
        public string[] EndAudioEvents { get; private set; }
        public string[] StartAudioEvents { get; private set; }
        /// <summary>
        /// Defaults to an empty array, so it is non-null even on a LevelData made with the
        /// constructor alone. The other arrays stay null in that case.
        /// </summary>
        public BattleObjectiveStateComponent[] BattleObjectives { get; private set; } = new BattleObjectiveStateComponent[0];
        public NamedAreaDefinition[] NamedAreas { get; private set; }
        public WorldObjectDefinition[] WorldObjects { get; private set; }
        public bool DisallowAutosave { get; set; }

        public LevelData(string name)
        {
            Name = name;
        }

        /// <summary>
        /// VictoryConditions, MovementTriggerDefinitions, TickTriggerDefinitions,
        /// TriggerScriptDefinitions, InteractiveObjects, BattleObjectives, WorldObjects and
        /// AreaOfInterestDefinitions get empty arrays when missing. SpawnManagerDefinitions,
        /// TeamDefinitions, StartAudioEvents, EndAudioEvents and NamedAreas are copied as they are
        /// and stay null if the serialized level has none.
        /// </summary>
        public static LevelData CreateFromSerializableLevel(string levelName, Level serializableLevel)
        {
            // The serialized grid is imported into a fresh GameGrid, and only that new grid is
            // stored. The serialized grid object is not kept.
            var mapData = new GameGrid();
            mapData.Import(serializableLevel.Grid);
            return new LevelData(levelName)
                            {
                                Grid = mapData,
                                SpawnManagerDefinitions = serializableLevel.SpawnManagers,                                
                                VictoryConditions = serializableLevel.VictoryConditions ?? new TeamVictoryConditions[0], 
                                MovementTriggerDefinitions = serializableLevel.MovementTriggerDefinitions ?? new MovementTriggerDefinition[0],
                                AreaOfInterestDefinitions = GetAreaOfInterestDefinitions(serializableLevel),
                                TeamDefinitions = serializableLevel.TeamDefinitions,
                                TickTriggerDefinitions = serializableLevel.TickTriggerDefinitions ?? new TickTriggerDefinition[0],
                                TriggerScriptDefinitions = serializableLevel.TriggerScriptDefinitions ?? new TriggerScriptDefinition[0],
                                IsWorldMap = serializableLevel.IsWorldMap,
                                InteractiveObjects = serializableLevel.InteractiveObjects ?? new InteractiveObjectDefinition[0],
                                WholeMapVisible = serializableLevel.WholeMapVisible,
                                StartAudioEvents = serializableLevel.BattleStartAudioEvents,
                                EndAudioEvents = serializableLevel.BattleEndAudioEvents,
                                BattleObjectives = serializableLevel.BattleObjectives ?? new BattleObjectiveStateComponent[0],
                                NamedAreas = serializableLevel.NamedAreas,
                                WorldObjects = serializableLevel.WorldObjects ?? new WorldObjectDefinition[0],
                                DisallowAutosave = serializableLevel.DisallowAutosave
                            };
        }

        /// <summary>
        /// Gives an empty array instead of null, as the object initializer does for the other
        /// definition arrays.
        /// </summary>
        private static IAreaOfInterestDefinition[] GetAreaOfInterestDefinitions(Level serializableLevel)
        {
            return serializableLevel.AreaOfInterestDefinitions ?? new AreaOfInterestDefinition[0];
        }
    }
}
