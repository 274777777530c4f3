using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TestComic_01_Scene
{
    /// <summary>
    /// The Test Comic 01 Scene; its callers use only the members of IUserInterfaceScene.
    /// </summary>
    public interface ITestComic_01_Scene : IUserInterfaceScene
    {
    }
}
