using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions
{
    /// <summary>
    /// Spawns a character at a position for the given turn slot.
    /// </summary>
    public interface IScriptedMissionInitialSpawnEvent : IJsonSerializableObject
    {
        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        SerializeableIntVector2D Position { get;set; }

        /// <summary>
        /// Gets or sets the turn slot identifier.
        /// </summary>
        /// <value>
        /// The turn slot identifier.
        /// </value>
        int TurnSlotId { get; set; }

        /// <summary>
        /// Gets or sets the character.
        /// </summary>
        /// <value>
        /// The character.
        /// </value>
        IScriptedAgent Character { get; set; }
    }
}
