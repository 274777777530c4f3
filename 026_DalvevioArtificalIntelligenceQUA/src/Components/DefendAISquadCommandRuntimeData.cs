/*
 * Defend command data that adds a guard point tag to the base area and type.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    public class DefendAISquadCommandRuntimeData : AnAISquadCommandRuntimeData
    {
        public Tag GuardPointTag { get; set; }
    }
}
