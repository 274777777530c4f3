/*
 * Declares the right-side tutorial chat bubble, with the same SetData, button and gradient members
 * as ITutorialChatBubblePanel but as a separate type.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialChatBubbleRightPanel
{
    public interface ITutorialChatBubbleRightPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(DialogueData dialogData, IUIContext uiContext);

        ILogicButton Button { get; }

        ILogicSprite Gradient { get; }
    }
}
