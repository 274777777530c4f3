/*
 * Holds one boolean of radio tower commander runtime state, tagged for savegames; it reads false
 * until code sets it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class RadioTowerCommanderRuntimeDataComponent : IComponent
    {
        [IncludeInSavegame]
        public bool RadioUsed { get; set; }
    }
}
