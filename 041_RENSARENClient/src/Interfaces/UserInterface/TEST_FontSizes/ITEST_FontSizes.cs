using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TEST_FontSizes
{
    /// <summary>
    /// The TEST Font Sizes panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITEST_FontSizes : IUserInterfaceBase
    {
    }
}
