using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ErrorWindowPanel
{
    /// <summary>
    /// The Error Window Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IErrorWindowPanel : IUserInterfaceBase
    {
    }
}
