using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TestComic_01
{
    /// <summary>
    /// The Test Comic 01 panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITestComic_01 : IUserInterfaceBase
    {
    }
}
