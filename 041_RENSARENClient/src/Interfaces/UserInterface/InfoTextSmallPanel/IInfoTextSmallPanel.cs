using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoTextSmallPanel
{
    /// <summary>
    /// The Info Text Small Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IInfoTextSmallPanel : IUserInterfaceBase
    {
    }
}
