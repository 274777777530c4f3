/*
 * Map-level configuration for export. It has autosave, world-map and whole-map-visibility flags
 * and audio event names for battle start and end. It also exports team victory conditions and team
 * definitions, each as an array.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IMapConfigurationExporter {
        bool DisallowAutosave { get; }
        bool IsWorldMap { get; }
        bool WholeMapVisible { get; }
        string[] BattleStartAudioEvents { get; }
        string[] BattleEndAudioEvents { get; }

        TeamVictoryConditions[] ExportTeamVictoryCondition();
        TeamDefinition[] ExportTeamDefinitions();
    }
}
