using RENSAREN.Core.Compability.Interfaces.Math;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions
{
    /// <summary>
    /// Represents a scripted command data.
    /// </summary>
    ///<seealso cref="JsonFx.Json.IJsonSerializableObject"/>
    public interface IScriptedCommandData : IJsonSerializableObject
    {
        /// <summary>
        /// Gets or sets the failed floating text.
        /// </summary>
        /// <value>
        /// The failed floating text.
        /// </value>
        string FailedFloatingText { get; set; }

        /// <summary>
        /// Gets or sets the trigger i ds.
        /// </summary>
        /// <value>
        /// The trigger i ds.
        /// </value>
        ulong[] TriggerIDs { get; set; }
    }
}
