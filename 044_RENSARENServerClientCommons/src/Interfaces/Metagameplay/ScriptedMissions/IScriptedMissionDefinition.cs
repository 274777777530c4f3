using RENSAREN.Core.Compability.Interfaces.Math;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions
{
    /// <summary>
    /// Represents a scripted mission.
    /// </summary>
    /// <seealso cref="JsonFx.Json.IJsonSerializableObject" />
    public interface IScriptedMissionDefinition : IJsonSerializableObject
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        int Identifier { get; set; }

        /// <summary>
        /// Gets the name of the map. e.g. '1-2_Canyon', '2-2_Citadel', '1-1_FamiliarisingJourney'
        /// </summary>
        /// <value>
        /// The name of the map.
        /// </value>
        string MapName { get; }

        /// <summary>
        /// Gets the turn time in seconds.
        /// </summary>
        /// <value>
        /// The turn time in seconds.
        /// </value>
        float TurnTimeInSeconds { get; }

        /// <summary>
        /// Gets the first team loadout preset.
        /// </summary>
        /// <value>
        /// The first team loadout preset.
        /// </value>
        IScriptedLoadoutPreset FirstTeamLoadoutPreset { get; }

        /// <summary>
        /// Gets the second team loadout preset.
        /// </summary>
        /// <value>
        /// The second team loadout preset.
        /// </value>
        IScriptedLoadoutPreset SecondTeamLoadoutPreset { get; }

        /// <summary>
        /// Gets the initial spawn events.
        /// </summary>
        /// <value>
        /// The initial spawn events.
        /// </value>
        List<IScriptedMissionInitialSpawnEvent> InitialSpawnEvents { get; }

        /// <summary>
        /// Gets the turn slots.
        /// </summary>
        /// <value>
        /// The turn slots.
        /// </value>
        List<IScriptedTurnSlot> TurnSlots { get; }

        /// <summary>
        /// Gets the fired trigger after winning debriefing.
        /// </summary>
        /// <value>
        /// The fired trigger after winning debriefing.
        /// </value>
        ulong? FiredTriggerAfterWinningDebriefing { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is tutorial mission.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is tutorial mission; otherwise, <c>false</c>.
        /// </value>
        bool IsTutorialMission { get; }
    }
}
