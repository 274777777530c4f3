using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.GeneralBackgroundPanel
{
    /// <summary>
    /// The General Background Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IGeneralBackgroundPanel : IUserInterfaceBase
    {
    }
}
