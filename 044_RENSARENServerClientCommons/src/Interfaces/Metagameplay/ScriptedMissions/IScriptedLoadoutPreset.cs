using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions
{
    public interface IScriptedLoadoutPreset : IJsonSerializableObject
    {
        /// <summary>
        /// Gets or sets the characters.
        /// </summary>
        /// <value>
        /// The characters.
        /// </value>
        List<int> Characters { get; set; }

        /// <summary>
        /// Gets or sets the ship.
        /// </summary>
        /// <value>
        /// The ship.
        /// </value>
        IScriptedAgent Ship { get; set; }

        /// <summary>
        /// Gets or sets the shells.
        /// </summary>
        /// <value>
        /// The shells.
        /// </value>
        List<int> Shells { get; set; }

        /// <summary>
        /// Builds a real Loadout from this preset.
        /// </summary>
        Loadout ToLoadout();
    }
}
