/*
 * Holds a single boolean of prison commander runtime state, tagged for savegames; it reads false
 * until code sets it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class PrisonCommanderRuntimeDataComponent : IComponent
    {
        [IncludeInSavegame]
        public bool KillingHasStarted { get; set; }
    }
}
