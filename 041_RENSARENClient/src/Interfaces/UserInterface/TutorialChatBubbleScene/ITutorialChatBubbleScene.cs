using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialChatBubbleScene
{
    /// <summary>
    /// The Tutorial Chat Bubble Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialChatBubbleScene : IDynamicWindowScene
    {
    }
}
