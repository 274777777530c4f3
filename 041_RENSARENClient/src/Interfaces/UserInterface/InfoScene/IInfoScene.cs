using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.InfoScene
{
    /// <summary>
    /// The content info screen; closing it hands the scene to the close callback.
    /// </summary>
    public interface IInfoScene : IUserInterfaceScene
    {
    }
}
