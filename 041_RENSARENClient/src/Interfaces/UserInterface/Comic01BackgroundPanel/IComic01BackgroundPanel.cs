using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.Comic01BackgroundPanel
{
    /// <summary>
    /// The Comic01 Background Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface IComic01BackgroundPanel : IUserInterfaceBase
    {
    }
}
