using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.AgentSpawnSelectionDecoration
{
    /// <summary>
    /// The Agent Spawn Selection Decoration panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IAgentSpawnSelectionDecoration : IUserInterfaceBase
    {
    }
}
