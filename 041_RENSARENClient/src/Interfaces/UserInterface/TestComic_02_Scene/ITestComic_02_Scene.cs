using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TestComic_02_Scene
{
    /// <summary>
    /// The Test Comic 02 Scene; its callers use only the members of IUserInterfaceScene.
    /// </summary>
    public interface ITestComic_02_Scene : IUserInterfaceScene
    {
    }
}
