using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ConsoleButtonUI
{
    /// <summary>
    /// The Console Button UI panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IConsoleButtonUI : IUserInterfaceBase
    {
    }
}
