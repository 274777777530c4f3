using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TestComic_02
{
    /// <summary>
    /// The Test Comic 02 panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITestComic_02 : IUserInterfaceBase
    {
    }
}
