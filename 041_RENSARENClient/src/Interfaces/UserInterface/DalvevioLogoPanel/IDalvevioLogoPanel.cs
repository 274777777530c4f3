using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.DalvevioLogoPanel
{
    /// <summary>
    /// The Dalvevio Logo Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IDalvevioLogoPanel : IUserInterfaceBase
    {
    }
}
