/*
 * Holds bridge commander runtime state tagged for savegames: two flags that start false and one
 * text field.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class TheBridgeCommanderRuntimeDataComponent : IComponent
    {
        [IncludeInSavegame]
        public bool Alarm { get; set; }

        [IncludeInSavegame]
        public bool RespawnGreeted { get; set; }

        /// <summary>
        /// Stays null until assigned, so readers must expect no value.
        /// </summary>
        [IncludeInSavegame]
        public string LastKnownPlayerArea { get; set; }
    }
}
