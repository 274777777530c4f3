namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld {
    /// <summary>
    /// Marks the component that tells an agent's kind, such as core or character.
    /// </summary>
    public interface IAgentTypeComponent {
    }
}
