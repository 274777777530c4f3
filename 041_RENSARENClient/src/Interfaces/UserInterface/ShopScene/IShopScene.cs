using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ShopScene
{
    /// <summary>
    /// The item shop; closing it hands the scene to the close callback.
    /// </summary>
    public interface IShopScene : IUserInterfaceScene
    {
    }
}
