namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    /// <summary>
    /// The saved form of a squad's current command: the area of interest by trigger id and the
    /// command by class name, resolved again when the command is restored.
    /// </summary>
    public interface ISquadCommandRuntimeData
    {
        string AreaOfInterest { get; set; }
        string CommandType { get; set; }
    }
}
