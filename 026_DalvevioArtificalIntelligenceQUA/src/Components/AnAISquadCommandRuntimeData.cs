/*
 * Base squad command data: an area of interest name and a command type string, which subclasses
 * extend.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    public class AnAISquadCommandRuntimeData : ISquadCommandRuntimeData
    {
        public string AreaOfInterest { get; set; }
        public string CommandType { get; set; }
    }
}
