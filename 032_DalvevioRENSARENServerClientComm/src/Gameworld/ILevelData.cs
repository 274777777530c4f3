/*
 * Read-only description of a level: its name, grid and spawn manager definitions, arrays of
 * definitions for victory conditions, movement and tick triggers, teams, areas of interest,
 * trigger scripts, interactive and world objects, audio events, battle objectives and named areas,
 * plus flags for world-map levels, whole-map visibility and autosave.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface ILevelData
    {
        string Name { get; }

        IGameGrid Grid { get; }

        /// <summary>
        /// The only collection exposed as IEnumerable; the other collections are arrays, so callers
        /// can index into them and read their lengths.
        /// </summary>
        IEnumerable< ISpawnmanagerDefinition > SpawnManagerDefinitions { get; }

        TeamVictoryConditions[] VictoryConditions { get; }
        MovementTriggerDefinition[] MovementTriggerDefinitions { get; }
        TeamDefinition[] TeamDefinitions { get; }
        TickTriggerDefinition[] TickTriggerDefinitions { get; }
        IAreaOfInterestDefinition[] AreaOfInterestDefinitions { get; }
        TriggerScriptDefinition[] TriggerScriptDefinitions { get; }
        bool IsWorldMap { get; }
        bool WholeMapVisible { get; }
        InteractiveObjectDefinition[] InteractiveObjects { get; }
        string[] EndAudioEvents { get; }
        string[] StartAudioEvents { get; }
        BattleObjectiveStateComponent[] BattleObjectives { get; }
        NamedAreaDefinition[] NamedAreas { get; }

        WorldObjectDefinition[] WorldObjects { get; }

        bool DisallowAutosave { get; }
    }
}
