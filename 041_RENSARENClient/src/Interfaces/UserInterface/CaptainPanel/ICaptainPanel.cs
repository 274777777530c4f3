using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.CaptainPanel
{
    /// <summary>
    /// The Captain Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ICaptainPanel : IUserInterfaceBase
    {
    }
}
