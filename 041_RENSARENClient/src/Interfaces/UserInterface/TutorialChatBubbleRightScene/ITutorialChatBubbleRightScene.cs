using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialChatBubbleRightScene
{
    /// <summary>
    /// The Tutorial Chat Bubble Right Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialChatBubbleRightScene : IDynamicWindowScene
    {
    }
}
