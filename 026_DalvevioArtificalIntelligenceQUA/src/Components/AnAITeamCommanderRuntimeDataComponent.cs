/*
 * Saved component holding a single flag, false on a new component until set.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    [SavegameRuntimeAddedComponent]
    public class AnAITeamCommanderRuntimeDataComponent : IComponent
    {
        [IncludeInSavegame]
        public bool HasUpdatedBefore { get; set; }
    }
}
