using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions
{
    /// <summary>
    /// An agent in a scripted mission, stored as JSON.
    /// </summary>
    public interface IScriptedAgent : IJsonSerializableObject
    {
        /// <summary>
        /// Gets or sets the agent identifier.
        /// </summary>
        /// <value>
        /// The agent identifier.
        /// </value>
        ulong AgentId { get; set; }

        /// <summary>
        /// Gets or sets the health.
        /// </summary>
        /// <value>
        /// The health.
        /// </value>
        int Health { get; set; }

        /// <summary>
        /// Gets or sets the æther.
        /// </summary>
        /// <value>
        /// The æther.
        /// </value>
        int Aether { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is core.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is core; otherwise, <c>false</c>.
        /// </value>
        bool IsCore { get; set; }

        /// <summary>
        /// Gets or sets the skin identifier.
        /// </summary>
        /// <value>
        /// The skin identifier.
        /// </value>
        ulong SkinId { get; set; }
    }
}
