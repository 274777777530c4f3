/*
 * Declares a tutorial chat bubble that is filled from dialogue data and a UI context and exposes
 * its button and gradient sprite.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialChatBubblePanel
{
    public interface ITutorialChatBubblePanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(DialogueData dialogData, IUIContext uiContext);

        ILogicButton Button { get; }

        ILogicSprite Gradient { get; }
    }
}
