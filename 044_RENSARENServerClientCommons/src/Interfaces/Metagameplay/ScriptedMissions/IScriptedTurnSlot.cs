using JsonFx.Json;
using System.Collections.Generic;
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions
{
    /// <summary>
    /// The scripted commands of one team for one turn.
    /// </summary>
    public interface IScriptedTurnSlot : IJsonSerializableObject
    {
        /// <summary>
        /// Gets or sets the team identifier.
        /// </summary>
        /// <value>
        /// The team identifier.
        /// </value>
        int TeamId { get; set; }

        /// <summary>
        /// Gets or sets the command data.
        /// </summary>
        /// <value>
        /// The command data.
        /// </value>
        List<IScriptedCommandData> CommandData { get; set; }
    }
}
