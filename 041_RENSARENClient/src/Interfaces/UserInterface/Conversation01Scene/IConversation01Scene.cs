using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.Conversation01Scene
{
    /// <summary>
    /// The Conversation01 Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface IConversation01Scene : IDynamicWindowScene
    {
    }
}
