/*
 * Panel contract that takes one conversation item, through the static ConversationData import, and
 * a UI context. It has the same shape as the left character panel.
 */
using System;
using static RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData.ConversationData;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.ChatBubbleLeftPanel
{
    public interface IChatBubbleLeftPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(ConversationItem entry, IUIContext uiContext);
    }
}
