/*
 * Attack command data that adds a float flanker ratio to the base fields.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    public class AttackAISquadCommandRuntimeData : AnAISquadCommandRuntimeData
    {
        public float FlankerRatio { get; set; }
    }
}
