using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderScene
{
    /// <summary>
    /// The border around the menu screens.
    /// </summary>
    public interface IMetaUiBorderScene : IUserInterfaceScene
    {
    }
}
