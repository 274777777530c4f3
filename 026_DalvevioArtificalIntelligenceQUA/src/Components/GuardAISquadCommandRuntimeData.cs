/*
 * Guard command data that adds a guard point tag and a float range to the base fields.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    public class GuardAISquadCommandRuntimeData : AnAISquadCommandRuntimeData
    {
        public Tag GuardPointTag { get; set; }
        public float GuardPointRange { get; set; }
    }
}
