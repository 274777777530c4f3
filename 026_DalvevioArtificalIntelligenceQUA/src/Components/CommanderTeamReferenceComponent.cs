/*
 * Saved component that stores a single team id integer on an entity, zero until assigned.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    [SavegameRuntimeAddedComponent]
    public class CommanderTeamReferenceComponent : IComponent
    {
        [IncludeInSavegame]
        public int TeamID { get; set; }
    }
}
