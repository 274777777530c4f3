/*
 * Saved squad data for an agent: a team number, a squad name, the current squad command and a list
 * of string tags. The tags list starts empty, and the other members start at their defaults.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    [SavegameRuntimeAddedComponent]
    public class AISquadRuntimeDataComponent : IComponent
    {
        [IncludeInSavegame]
        public int Team { get; set; }

        [IncludeInSavegame]
        public string Squad { get; set; }

        /// <summary>
        /// This holds any ISquadCommandRuntimeData, such as the attack, defend or guard command
        /// data defined in these files.
        /// </summary>
        [IncludeInSavegame]
        public ISquadCommandRuntimeData CurrentCommand { get; set; }

        [IncludeInSavegame]
        public List<string> Tags { get; set; } = new List<string>();
    }
}
