namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    /// <summary>
    /// This interface represents a readonly command processor
    /// </summary>
    public interface IReadonlyCommandProcessor
    {
        /// <summary>
        /// Gets the ID of the active agent.
        /// </summary>
        int? ActiveAgentId { get; }
    }
}
