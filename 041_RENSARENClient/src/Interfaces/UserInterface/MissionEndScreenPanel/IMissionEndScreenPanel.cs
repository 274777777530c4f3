using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.MissionEndScreenPanel
{
    /// <summary>
    /// The Mission End Screen Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IMissionEndScreenPanel : IUserInterfaceBase
    {
    }
}
